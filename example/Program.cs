// Does the host's part: loads the plugin as BepInEx does, applies the user's settings, then
// spawns creatures as the game does and lets each give birth once.
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using BreedingTweaks;
using UnityEngine;

Type pluginType = typeof(Configs).Assembly.GetTypes().Single(type => type.GetCustomAttribute<BepInPlugin>() != null);
new GameObject("BepInEx_Manager").AddComponent(pluginType);

if (args.Length > 0) Configs.CustomCreatureCounts.Value = args[0];
if (args.Length > 1) Configs.ChanceForOneLevelHigher.Value = int.Parse(args[1]);

foreach (var (name, level) in new[] { ("Wolf(Clone)", 1), ("Boar(Clone)", 2), ("Lox(Clone)", 3) })
{
    var creature = new GameObject(name);
    creature.AddComponent<Character>().m_level = level;
    Procreation procreation = creature.AddComponent<Procreation>();
    Console.WriteLine($"{name}: level {level}, max creatures {procreation.m_maxCreatures}, offspring level {procreation.Procreate().GetLevel()}");
}
