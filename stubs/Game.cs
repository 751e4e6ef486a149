// Stand-in for the game's own classes that the plugin patches and reads, with public members as
// in a publicised game assembly.
using UnityEngine;

public class Character : MonoBehaviour
{
    public int m_level = 1;

    public int GetLevel() => m_level;
}

public class Procreation : MonoBehaviour
{
    public int m_maxCreatures = 4;
    public int m_minOffspringLevel;
    public Character m_character;

    public void Awake()
    {
        m_character = GetComponent<Character>();
    }

    /// <summary>
    /// Gives birth at once to a creature of the same prefab at the larger of the minimum offspring
    /// level and the parent's level.
    /// </summary>
    public Character Procreate()
    {
        var offspring = new GameObject(Utils.GetPrefabName(gameObject) + "(Clone)").AddComponent<Character>();
        offspring.m_level = System.Math.Max(m_minOffspringLevel, m_character.GetLevel());
        return offspring;
    }
}

public static class Utils
{
    public static string GetPrefabName(GameObject gameObject)
    {
        int index = gameObject.name.IndexOf('(');
        return index < 0 ? gameObject.name : gameObject.name.Substring(0, index);
    }
}
