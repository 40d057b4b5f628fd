/*
 * Adds plain data members to several partial NPC classes across the beach, fishing sector and
 * lighthouse. These are inspector-assigned animators, a sprite renderer and sprite outlines,
 * DOTween handles for highlight effects, and a nullable UniTaskVoid slot for a time-based task. No
 * behaviour is declared here; each block only widens its class with fields.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

// Fields of the spot NPCs (animators, highlight tweens, outlines) that their scripts use

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachMister { [SerializeField] public Animator _animator; }

    public partial class BeachWatermelonMan { public UniTaskVoid? TimeTask; }
    public partial class BeachFindRabbitNPC1 { public Tween _highlightTweener; }
    public partial class BeachFindRabbitNPC2 { public Tween _highlightTweener; }
    public partial class BeachFindRabbitNPC3 { public Tween _highlightTweener; }
    public partial class BeachFindRabbitRock { public Tween _highlightTweener; }
    public partial class BeachHaruko { public Tween _highlightTweener; }
}

namespace Obmelia.PlayScene.Beach.FishingSector
{
    public partial class FishingSectorOldMan
    {
        public Tween _highlightTweener;
        /// <summary>
        /// The old man's sprite renderer, assigned in the Unity inspector rather than looked up at
        /// runtime.
        /// </summary>
        [SerializeField] public SpriteRenderer _objectImage;
    }

    public partial class FishingSectorGuy { [SerializeField] public Animator _animator; }
}

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public partial class Ando { [SerializeField] public SpriteOutline _spriteOutline; }
}

namespace Obmelia.PlayScene.LightHouse.Outside
{
    public partial class LightHouseSwarm { [SerializeField] public SpriteOutline _spriteOutline; }
}


namespace Obmelia.PlayScene.Beach.MainSector.OldMan
{
    public partial class BeachOldMan { [SerializeField] public Animator _animator; }
}
