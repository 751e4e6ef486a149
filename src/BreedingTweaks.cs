/*
 * Binds the settings, then patches the game's Procreation class. On Awake, each breeder's
 * nearby-creature limit is taken from a per-prefab entry or from the global setting. Around
 * Procreate, the minimum offspring level is raised for that call only, then restored from a static
 * field shared by the prefix and postfix.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Utils;
using System.Reflection;
using UnityEngine;

namespace BreedingTweaks;

[BepInPlugin(PluginGUID, PluginName, PluginVersion)]
[BepInDependency(Jotunn.Main.ModGuid)]
[NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.Minor)]
internal class BreedingTweaks : BaseUnityPlugin
{
    public const string PluginGUID = "BreedingTweaks";
    public const string PluginName = "BreedingTweaks";
    public const string PluginVersion = "1.1.0";

    private static Harmony harmony;

    private void Awake()
    {
        // Settings are bound before the patches are applied because every patch reads these static
        // entries.
        Configs.SetupConfigs(Config);
        harmony = Harmony.CreateAndPatchAll(Assembly.GetExecutingAssembly(), PluginGUID);
    }

    private void OnDestroy()
    {
        harmony?.UnpatchSelf();
    }

    [HarmonyPatch(typeof(Procreation), nameof(Procreation.Awake))]
    public class Procreation_Awake_Patch
    {
        private static void Postfix(Procreation __instance, ref int ___m_maxCreatures)
        {
            // A valid per-prefab entry wins; for example "Wolf:7" gives a Wolf breeder a limit of
            // 7.
            if (Configs.TryGetCustomCreatureCount(Utils.GetPrefabName(__instance.gameObject), out int count))
            {
                ___m_maxCreatures = count;
            }
            else if (Configs.MaxCreaturesCount.Value != 4)
            {
                // A global value of 4 leaves the field as the game set it.
                ___m_maxCreatures = Configs.MaxCreaturesCount.Value;
            }
        }
    }

    [HarmonyPatch(typeof(Procreation), nameof(Procreation.Procreate))]
    public class Procreation_Procreate_Patch
    {
        private static int storedMinOffspringLevel;

        private static void Prefix(Character ___m_character, ref int ___m_minOffspringLevel)
        {
            if (Configs.ChanceForOneLevelHigher.Value == 0) return;

            storedMinOffspringLevel = ___m_minOffspringLevel;
            int parentLevel = ___m_character.GetLevel();
            // With a chance of 10, a roll up to 0.1 succeeds; a level 2 parent under a maximum of
            // 3 then sets the minimum offspring level to 3.
            if (parentLevel < Configs.MaxCreatureLevel.Value && Random.Range(0f, 1f) <= Configs.ChanceForOneLevelHigher.Value / 100f)
            {
                ___m_minOffspringLevel = parentLevel + 1;
            }
        }

        private static void Postfix(ref int ___m_minOffspringLevel)
        {
            if (Configs.ChanceForOneLevelHigher.Value == 0) return;

            ___m_minOffspringLevel = storedMinOffspringLevel;
        }
    }
}
