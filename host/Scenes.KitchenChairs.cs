using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.Kitchen;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.Host
{
    // The kitchen's chairs: Asami's (its collider and figure on only while she is about), Takane's (pushed back while the spaghetti game
    // waits today) and Mio's (her sitting animation while it waits).
    public static partial class Scenes
    {
        static void KitchenChairs(PlayParts parts)
        {
            var kitchen = parts.Root.GetComponentInChildren<HomeKitchen>(true);
            if (kitchen == null) return;
            var asami = Add<KitchenAsamiChair>(kitchen.transform, "AsamiChair");
            asami.gameObject.AddComponent<BoxCollider2D>();
            asami.gameObject.AddComponent<SkeletonGraphic>();
            var takane = Add<TakaneChair>(kitchen.transform, "TakaneChair");
            takane._offset = new Vector3(-0.5f, 0f, 0f);
            takane.gameObject.AddComponent<SpriteRenderer>();
            var mio = Add<MioChair>(kitchen.transform, "MioChair");
            mio.gameObject.AddComponent<SkeletonGraphic>();
            kitchen._spotObjects.AddRange(new SpotObject[] { asami, takane, mio });
            parts.Manager._managers.Add(takane);
        }
    }
}
