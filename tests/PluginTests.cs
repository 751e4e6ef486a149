/*
 * Each test loads the plugin afresh by finding the one type in the Configs assembly marked with
 * BepInPlugin and adding it to a new GameObject, which runs its Awake, and Dispose runs its
 * private OnDestroy. The tests set the static Configs entries directly, then spawn creatures and
 * read what the plugin leaves on Procreation.
 */
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using Jotunn.Configs;
using UnityEngine;
using Xunit;

namespace BreedingTweaks.Tests;

/// <summary>
/// Loads the plugin as BepInEx does before each test and unloads it after, as Unity does.
/// </summary>
public class PluginTests : IDisposable
{
    private readonly BaseUnityPlugin plugin;

    public PluginTests()
    {
        Type pluginType = typeof(Configs).Assembly.GetTypes().Single(type => type.GetCustomAttribute<BepInPlugin>() != null);
        plugin = (BaseUnityPlugin)new GameObject("BepInEx_Manager").AddComponent(pluginType);
    }

    public void Dispose()
    {
        plugin.GetType().GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
    }

    /// <summary>
    /// Character must be added first because Procreation's Awake caches it with GetComponent; the
    /// other order would leave m_character null and Procreate would throw.
    /// </summary>
    private static Procreation Spawn(string name, int level)
    {
        var creature = new GameObject(name);
        creature.AddComponent<Character>().m_level = level;
        return creature.AddComponent<Procreation>();
    }

    [Fact]
    public void LoadingBindsDefaultsAndSetsGlobalLimit()
    {
        Assert.Equal((10, 3, 8, ""), (Configs.ChanceForOneLevelHigher.Value, Configs.MaxCreatureLevel.Value, Configs.MaxCreaturesCount.Value, Configs.CustomCreatureCounts.Value));
        // 8 here is MaxCreaturesCount replacing the stub game's default of 4.
        Assert.Equal(8, Spawn("Wolf(Clone)", 1).m_maxCreatures);

        Configs.CustomCreatureCounts.Value = "Wolf:7";
        var attributes = Configs.CustomCreatureCounts.Description.Tags.OfType<ConfigurationManagerAttributes>().Single();
        // The stub TextArea hands back its input, so running the drawer must leave the value as it
        // was set.
        attributes.CustomDrawer(Configs.CustomCreatureCounts);
        Assert.Equal("Wolf:7", Configs.CustomCreatureCounts.Value);
    }

    [Fact]
    public void CustomCountsOverrideGlobalLimitPerPrefab()
    {
        // Lowercase wolf still matches the Wolf prefab, and Lox, which is not listed, falls back
        // to the global 8.
        Configs.CustomCreatureCounts.Value = "wolf:7,Boar:3";

        Assert.Equal(7, Spawn("Wolf(Clone)", 1).m_maxCreatures);
        Assert.Equal(3, Spawn("Boar(Clone)", 1).m_maxCreatures);
        Assert.Equal(8, Spawn("Lox(Clone)", 1).m_maxCreatures);
    }

    [Fact]
    public void OffspringIsOneLevelHigherUpToMaxCreatureLevel()
    {
        Configs.ChanceForOneLevelHigher.Value = 100;
        Procreation parent = Spawn("Wolf(Clone)", 1);
        parent.m_minOffspringLevel = 1;

        // With a chance of 100, a level 1 parent gives level 2, and m_minOffspringLevel is back at
        // 1 afterwards; a level 3 parent stays at 3, the MaxCreatureLevel cap.
        Assert.Equal(2, parent.Procreate().GetLevel());
        Assert.Equal(1, parent.m_minOffspringLevel);
        Assert.Equal(3, Spawn("Wolf(Clone)", 3).Procreate().GetLevel());

        Configs.ChanceForOneLevelHigher.Value = 0;
        Assert.Equal(1, parent.Procreate().GetLevel());
    }

    [Fact]
    public void UnloadingLeavesTheGameLimit()
    {
        Dispose();

        // After OnDestroy, a new Procreation keeps the stub game's 4.
        Assert.Equal(4, Spawn("Wolf(Clone)", 1).m_maxCreatures);
    }

    /// <summary>
    /// A miss leaves count at 0. Case and spaces around the name and number don't matter, and the
    /// first parseable Wolf entry wins, so the last row skips Wolf:x and gives 5.
    /// </summary>
    [Theory]
    [InlineData("", false, 0)]
    [InlineData("Wolf7", false, 0)]
    [InlineData("Wolf:7:1", false, 0)]
    [InlineData("Wolf:1,Wolf:41", false, 0)]
    [InlineData("Wolf:x", false, 0)]
    [InlineData(" wOLF : 7 ", true, 7)]
    [InlineData("Boar:3,Wolf:x,Wolf:5,Wolf:6", true, 5)]
    public void CustomCreatureCountRules(string setting, bool found, int expected)
    {
        Configs.CustomCreatureCounts.Value = setting;

        Assert.Equal(found, Configs.TryGetCustomCreatureCount("Wolf", out int count));
        Assert.Equal(expected, count);
    }

    [Theory]
    [InlineData("MaxCreatureLevel", null, "Max Creature Level")]
    [InlineData("ChanceForOneLevelHigher", "%", "Chance For One Level Higher (%)")]
    public void ConfigKeyIsSpacedWithOptionalUnit(string key, string unit, string expected)
    {
        Assert.Equal(expected, Configs.GenerateConfigKey(key, unit));
    }
}
