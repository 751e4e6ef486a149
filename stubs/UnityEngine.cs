// Stand-in for the Unity engine: game objects with components, Random and the IMGUI layout calls
// that the config drawer makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component
{
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component;

public class GameObject(string name)
{
    private readonly List<Component> components = [];

    public string name { get; set; } = name;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>
    /// Attaches a new component and calls its Awake, public or private, as Unity does.
    /// </summary>
    public Component AddComponent(Type componentType)
    {
        var component = (Component)Activator.CreateInstance(componentType);
        component.gameObject = this;
        components.Add(component);
        componentType.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public static class Random
{
    private static readonly System.Random random = new();

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public class GUILayoutOption;

public static class GUILayout
{
    /// <summary>
    /// Returns the text it is given, since nobody types into it here.
    /// </summary>
    public static string TextArea(string text, params GUILayoutOption[] options) => text;

    public static GUILayoutOption ExpandWidth(bool expand) => new();

    public static GUILayoutOption ExpandHeight(bool expand) => new();

    public static GUILayoutOption MinHeight(float minHeight) => new();
}
