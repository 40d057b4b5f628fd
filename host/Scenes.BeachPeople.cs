using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.FishingSector;
using Obmelia.PlayScene.Beach.MainSector;
using UnityEngine;

namespace Obmelia.Host
{
    // The beach's other people: the mister, the tattoo guy and the watermelon man among the main sector's objects, and the
    // fishing sector's old man, whose looks are the old fisher house window's five pictures (Main/Canvas/FisherHouseUI).
    public static partial class Scenes
    {
        static void BeachPeople(PlayParts parts)
        {
            var main = parts.Root.GetComponentInChildren<BeachMainSector>(true);
            var fishing = parts.Root.GetComponentInChildren<BeachFishingSector>(true);
            if (main == null || fishing == null) return;

            var mister = Add<BeachMister>(main.transform, "Mister");
            mister._bubble = Go(mister.transform, "Bubble");
            mister._animator = mister.gameObject.AddComponent<Animator>();
            mister.gameObject.AddComponent<SpriteRenderer>();
            var tattooGuy = Add<BeachTattooGuy>(main.transform, "TattooGuy");
            tattooGuy.gameObject.AddComponent<SpriteRenderer>();
            var watermelonMan = Add<BeachWatermelonMan>(main.transform, "WatermelonMan");
            watermelonMan.gameObject.AddComponent<SpriteRenderer>();
            main._spotObjects.AddRange(new SpotObject[] { mister, tattooGuy, watermelonMan });

            var house = Add<FisherHouseUI>(parts.Canvas, "FisherHouseUI");
            house.gameObject.SetActive(false);
            (house._image1, house._image2, house._image3, house._image4, house._image5) =
                (new Sprite { name = "OldManSick" }, new Sprite { name = "OldManPoorFish" }, new Sprite { name = "OldManGoodDay" }, new Sprite { name = "OldManAllCaught" }, new Sprite { name = "OldManNight" });
            var oldMan = Add<FishingSectorOldMan>(fishing.transform, "OldMan");
            oldMan._fisherHouseUI = house;
            oldMan._bubble = Bubble(oldMan.transform);
            // the scene shows him in his good-day look
            oldMan._objectImage = oldMan.gameObject.AddComponent<SpriteRenderer>();
            oldMan._objectImage.sprite = house._image3;
            fishing._spotObjects.Add(oldMan);
            parts.Manager._managers.Add(oldMan);
        }
    }
}
