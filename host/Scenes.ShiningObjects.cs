using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using UnityEngine;

namespace Obmelia.Host
{
    // Sparkles a heroine's mission lends the player to find (Main/Spots/Home/<Room>/Shining): in the living room,
    // kitchen and bathroom; ShiningObjectController registers them with ShiningObjectHandler when the scene starts.
    public static partial class Scenes
    {
        static partial void BuildShiningObjects(PlayParts parts)
        {
            var home = parts.Root.GetComponentInChildren<Home>(true);
            if (home == null) return;
            foreach (var room in new[] { "LivingRoom", "Kitchen", "BathRoom" })
            {
                var shining = Add<ShiningObject>(home.transform.Find(room), "Shining");
                shining.gameObject.AddComponent<SpriteRenderer>();
            }
            parts.Manager._managers.Add(Add<ShiningObjectController>(parts.Root.transform, "ShiningObjects"));
        }
    }
}
