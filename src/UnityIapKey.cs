using System.Collections.Generic;

/// <summary>
/// The store's product ids. Gems: the gem packs (consumable), each with the gems it gives.
/// </summary>
public static class UnityIapKey
{
    public static readonly KeyValuePair<string, int>[] Gems =
    {
        new KeyValuePair<string, int>("gem_pack_1", 60),
        new KeyValuePair<string, int>("gem_pack_2", 330),
        new KeyValuePair<string, int>("gem_pack_3", 700),
        new KeyValuePair<string, int>("gem_pack_4", 1500),
        new KeyValuePair<string, int>("gem_pack_xmas", 800)
    };
}
