using Obmelia.PlayScene;
using Obmelia.PlayScene.Shrine;
using Obmelia.PlayScene.Shrine.Backyard;
using Obmelia.PlayScene.Shrine.Backyard.FoxGirl;
using Obmelia.PlayScene.Shrine.MainSector;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The shrine's other people and objects: in the main sector the old man, the ema board (empty, or with the hung ema)
    // and the fox statue; in the backyard the fox girl.
    public static partial class Scenes
    {
        static void ShrinePeople(PlayParts parts)
        {
            var main = parts.Root.GetComponentInChildren<ShrineMainSector>(true);
            var yard = parts.Root.GetComponentInChildren<ShrineBackyard>(true);
            if (main == null || yard == null) return;

            var oldMan = Add<ShrineMainSectorOldMan>(main.transform, "OldMan");
            oldMan._animator = Add<Animator>(oldMan.transform, "Body");
            var ema = Add<ShrineEma>(main.transform, "Ema");
            ema._emptyEma = Add<ShrineEmptyEma>(ema.transform, "EmptyEma");
            ema._hangedEma = Add<ShrineHangedEma>(ema.transform, "HangedEma");
            (ema._hangedEma._spriteRenderer, ema._hangedEma._normalSprites, ema._hangedEma._highlightSprites) = PartSprites(ema._hangedEma);
            ema._hangedEma.gameObject.SetActive(false);   // saved as ShrineEma.Show leaves it while no ema hangs
            var statue = Add<ShrineFoxStatue>(main.transform, "FoxStatue");
            (statue._spriteRenderer, statue._normalSprites, statue._highlightSprites) = PartSprites(statue);
            main._spotObjects.AddRange(new SpotObject[] { oldMan, ema, statue });

            var foxGirl = Add<FoxGirl>(yard.transform, "FoxGirl");
            foxGirl._skeltonGraphic = foxGirl.gameObject.AddComponent<FoxGirlGraphic>();
            foxGirl._skeltonGraphic.preview = Add<Image>(foxGirl.transform, "Preview");
            foxGirl._shrine = main.GetComponentInParent<Shrine>(true);
            yard._spotObjects.Add(foxGirl);
        }
    }
}
