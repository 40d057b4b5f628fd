/*
 * Adds Ando to the lighthouse backyard with a sprite outline and a sprite renderer. The backyard
 * is found by search, so nothing is added unless BuildLightHouse has already created it.
 */
using Obmelia.PlayScene.LightHouse.Backyard;
using UnityEngine;

namespace Obmelia.Host
{
    // The lighthouse backyard's Ando, with the outline shown while pointed at
    public static partial class Scenes
    {
        static void LightHousePeople(PlayParts parts)
        {
            var backyard = parts.Root.GetComponentInChildren<LightHouseBackyard>(true);
            if (backyard == null) return;
            var ando = Add<Ando>(backyard.transform, "Ando");
            ando._spriteOutline = ando.gameObject.AddComponent<Obmelia.PlayScene.SpriteOutline>();
            ando.gameObject.AddComponent<SpriteRenderer>();
        }
    }
}
