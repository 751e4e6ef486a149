/*
 * Defines the admin-only settings the breeding patches read, along with their helpers: readable
 * key names derived from PascalCase, a multi-line text box for the custom count list, and a parser
 * that looks up a prefab's count in that list each time it is called.
 */
using BepInEx.Configuration;
using Jotunn.Configs;
using System.Linq;
using System.Globalization;
using UnityEngine;

namespace BreedingTweaks;

public static class Configs
{
    /// <summary>
    /// One shared attributes instance marks the first three entries as admin-only in the
    /// Configuration Manager.
    /// </summary>
    public static ConfigurationManagerAttributes IsAdminOnly = new() { IsAdminOnly = true };
    public static ConfigEntry<int> ChanceForOneLevelHigher;
    public static ConfigEntry<int> MaxCreatureLevel;
    public static ConfigEntry<int> MaxCreaturesCount;
    public static ConfigEntry<string> CustomCreatureCounts;

    public static void SetupConfigs(ConfigFile config)
    {
        ChanceForOneLevelHigher = config.Bind("General", GenerateConfigKey("ChanceForOneLevelHigher", "%"), 10,
            new ConfigDescription("Determines the chance that newborn offspring will be one level higher than its parent.\nVanilla default value: 0%.", new AcceptableValueRange<int>(0, 100), IsAdminOnly));
        MaxCreatureLevel = config.Bind("General", GenerateConfigKey("MaxCreatureLevel"), 3,
            new ConfigDescription("Determines the maximum level of newborn offspring.\nVanilla default value: 3 (2 stars).", new AcceptableValueRange<int>(2, 20), IsAdminOnly));
        MaxCreaturesCount = config.Bind("General", GenerateConfigKey("MaxCreaturesCount"), 8,
            new ConfigDescription("Determines the maximum number of creatures per cubic space.\nA cubic space means within 10 meters of the creature. Before procreating, it counts nearby creatures and will not procreate if the count meets or exceeds this limit (e.g. 8 nearby creatures with a limit of 8).\nVanilla default value: 4.", new AcceptableValueRange<int>(2, 40), IsAdminOnly));
        // This entry gets its own attributes so it can also carry an order and the multi-line
        // drawer.
        CustomCreatureCounts = config.Bind("General", GenerateConfigKey("CustomCreatureCounts"), string.Empty,
            new ConfigDescription(
                "Sets maximum nearby creature counts for specific creature prefabs.\n\nUsage: prefab_name:count,prefab_name:count\nExample: Wolf:7,Boar:3\n\n- Listed prefabs override Max Creatures Count.\n- Unlisted prefabs use Max Creatures Count.\n- Leave empty to use the global limit for all creatures.\n- Use prefab names, not translated names (case-insensitive).\n- Use whole numbers from 2 to 40.\n- Separate entries with commas.\n- Invalid entries are ignored; first valid entry wins.\n- Applies on spawn or load; reload the world for existing creatures.",
                null,
                new ConfigurationManagerAttributes
                {
                    IsAdminOnly = true,
                    Order = -1,
                    CustomDrawer = TextAreaDrawer
                }));
    }

    /// <summary>
    /// Resolves the custom nearby-creature count from <see cref="CustomCreatureCounts"/>
    /// by its exact prefab name (case-insensitive). Returns false when no valid entry is found.
    /// </summary>
    public static bool TryGetCustomCreatureCount(string prefabName, out int count)
    {
        // The list is split on every call, so edits apply to breeders that wake afterwards; an
        // empty value yields one empty part that matches nothing, so the method returns false.
        foreach (string part in CustomCreatureCounts.Value.Split(','))
        {
            string[] entry = part.Split(':');
            // Each part needs exactly one colon, a trimmed name equal to the prefab name ignoring
            // case, and an invariant-culture integer from 2 to 40; any other part is skipped, so
            // "Wolf:1,Wolf:7" resolves Wolf to 7.
            if (
                entry.Length == 2 &&
                string.Equals(entry[0].Trim(), prefabName, System.StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(entry[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out count) &&
                count >= 2 &&
                count <= 40
            )
            {
                return true;
            }
        }

        // Reset because TryParse may have written a value from a skipped entry.
        count = 0;
        return false;
    }

    /// <summary>
    /// Converts a PascalCase key to a readable key name separated by spaces,
    /// with an optional suffix for the unit of measure.
    /// </summary>
    public static string GenerateConfigKey(string key)
    {
        return GenerateConfigKey(key, null);
    }

    public static string GenerateConfigKey(string key, string unit)
    {
        // A space goes before every capital and the leading one is trimmed, so
        // "ChanceForOneLevelHigher" with "%" becomes "Chance For One Level Higher (%)".
        key = string.Concat(key.Select(x => char.IsUpper(x) ? " " + x : x.ToString())).TrimStart(' ');
        if (!string.IsNullOrEmpty(unit))
        {
            key += $" ({unit})";
        }
        return key;
    }

    /// <summary>
    /// IMGUI multi-line string drawer for the Configuration Manager.
    /// </summary>
    private static void TextAreaDrawer(ConfigEntryBase entry)
    {
        // The edited text is written back to the entry on every GUI pass.
        entry.BoxedValue = GUILayout.TextArea((string)entry.BoxedValue, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true), GUILayout.MinHeight(80f));
    }

    /// <summary>
    /// Builds a fresh attributes instance rather than sharing IsAdminOnly, and it is admin-only
    /// unless told otherwise.
    /// </summary>
    public static ConfigurationManagerAttributes SetOrder(int order, bool isAdminOnly = true) => new ConfigurationManagerAttributes
    {
        Order = order,
        IsAdminOnly = isAdminOnly
    };
}
