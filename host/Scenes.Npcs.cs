/*
 * Builds the shrine main sector's kid, offering box and treasure, and a keeper under the root, and
 * appends all four to the manager list. It then hands on to the shrine cleaning and beach
 * builders. Each object is placed through NpcSector, which uses a built spot's sector when one
 * exists and otherwise a holder under Npcs.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Shrine.MainSector;
using UnityEngine;

namespace Obmelia.Host
{
    // The people and chores of the outdoor spots: each put in its sector (Main/Spots/<Spot>/<Sector>) when the spot
    // is built, else under Main/Npcs/<Spot><Sector>.
    public static partial class Scenes
    {
        static partial void BuildNpcs(PlayParts parts)
        {
            // If Spots/Shrine/MainSector is absent, this resolves to Npcs/ShrineMainSector, and
            // the later calls for the same spot and sector find that same holder instead of making
            // another.
            var shrine = NpcSector(parts, "Shrine", "MainSector");
            var kid = Add<ShrineMainSectorKid>(shrine, "Kid");
            kid._bubble = Go(kid.transform, "Bubble");
            kid._bubble.SetActive(false);
            kid._spriteRenderer = kid.gameObject.AddComponent<SpriteRenderer>();

            var box = Add<ShrineOfferingBox>(shrine, "OfferingBox");
            box._spriteRenderer = box.gameObject.AddComponent<SpriteRenderer>();
            box._normalSprites = new();
            box._highlightSprites = new();
            // Enum.GetValues walks every TimeID value, so both dictionaries get exactly one sprite
            // per time of day, named OfferingBox plus the value, or OfferingBoxLit plus the value.
            foreach (TimeID time in System.Enum.GetValues(typeof(TimeID)))
            {
                box._normalSprites[time] = new Sprite { name = "OfferingBox" + time };
                box._highlightSprites[time] = new Sprite { name = "OfferingBoxLit" + time };
            }

            // a treasure hidden by the path, and the keeper that restocks the treasures each day
            var treasure = Add<TreasureObject>(shrine, "Treasure");
            treasure.gameObject.AddComponent<SpriteRenderer>();
            treasure._bubble = Go(treasure.transform, "Bubble");
            var keeper = Add<Spot_Town>(parts.Root.transform, "TreasureKeeper");

            // All four go into the manager list in this order; the keeper is added even though it
            // sits at the root rather than in the sector.
            parts.Manager._managers.AddRange(new MonoBehaviour[] { kid, box, treasure, keeper });
            BuildShrineCleaning(parts, shrine);
            BuildBeachNpcs(parts);
        }

        static partial void BuildBeachNpcs(PlayParts parts);
        static partial void BuildShrineCleaning(PlayParts parts, Transform sector);

        /// <summary>
        /// The sector is looked up in three steps. First it tries
        /// Spots/&lt;spot&gt;/&lt;sector&gt;. Next it tries Npcs/&lt;spot&gt;&lt;sector&gt;, making
        /// the Npcs holder if needed. Last it makes that child under Npcs. Spot "Beach" with sector
        /// "MainSector" therefore falls back to Npcs/BeachMainSector.
        /// </summary>
        static Transform NpcSector(PlayParts parts, string spot, string sector) =>
            parts.Root.transform.Find($"Spots/{spot}/{sector}")
            ?? (parts.Root.transform.Find("Npcs") ?? Go(parts.Root.transform, "Npcs").transform).Find(spot + sector)
            ?? Go(parts.Root.transform.Find("Npcs"), spot + sector).transform;
    }
}
