/*
 * Runs a doll repair game built from DollCotton pieces keyed by integer ID. Refresh binds each
 * piece to this game. A piece then calls Repair, which ignores pieces whose color already matches.
 * Otherwise Repair plays the repair sound and reaction, fixes the piece, and checks for a clear.
 * The game is offered only while at least one piece still needs repair, and it completes when none
 * does.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.PlayScene.Mission;
using Obmelia.PlayScene.Navigation;
using Obmelia.PlayScene.Navigation.ViewPoint;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.RepairDoll
{
    public partial class RepairDoll : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public Dictionary<int, DollCotton> _cottons = default;
        [SerializeField]
        public Dictionary<CottonImageID, Sprite> _cottonSprites = default;

        [Space]
        [SerializeField]
        public AudioClip _repairAudioClip = default;

        public override string Name => "DollCotton";
        public override MiniGameType Type
        {
            get => MiniGameType.RepairDoll;
        }
        public override string GuideText
        {
            get => "뽀송뽀송한 인형을 만들어주세요.";
        }
        public override bool CanSet
        {
            // 인형이 더럽혀져 있을 때만 설정 가능.
            get
            {
                    // With no cottons the loop is skipped and the game cannot be set.
                    foreach (var kvp in _cottons)
                    {
                        //위치/색 불일치 맞추는 활성화 면봉 조각 있는지 체크
                        if (kvp.Value.IsThereRepairNeed())
                        {
                            return true;
                        }
                    }

                    return false;
            }
        }

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            // The reaction manager is bound to this game here, before Repair calls its Perform.
            MiniGameReactionManager.Instance.Init(this);
        }

        public Sprite GetCottonSprite(CottonImageID cottonImageID)
        {
            Sprite sprite = null;

            if (_cottonSprites.ContainsKey(cottonImageID))
            {
                sprite = _cottonSprites[cottonImageID];
            }
            else
            {
                Debug.LogWarning("Mirror Stain does not contains mirrorStainID.");
            }

            return sprite;
        }

        public override async UniTask Ready()
        {
            Refresh();
            await _miniGameNavView.FadeOutClouds(onlyThis: true);

            Interactable = true;
            _miniGameNavView.SetActiveForeground(true);
            await _miniGameNavView.ExplodeClouds();
            _miniGameNavView.SetActiveClouds(false);
        }

        public void Repair(DollCotton dollCotton)
        {
            //이미 색상이 맞을 시 반응 없음.
            if(dollCotton.IsColorMatched())
            {
                return;
            }
            else
            {
                AudioManager.Instance.PlaySE(_repairAudioClip, gameObject, removeAudioObject: true);
                MiniGameReactionManager.Instance.Perform(this);
                dollCotton.RepairColor();
                // Running CheckClear after every repair makes the last needed repair the one that
                // triggers completion.
                CheckClear();
            }
        }

        public void CheckClear()
        {
            // Returns at the first piece that still needs repair. With no pieces at all, nothing
            // blocks and the game completes at once.
            foreach (var kvp in _cottons)
            {
                //위치/색 불일치 맞추는 활성화 면봉 조각 있는지 체크
                if (kvp.Value.IsThereRepairNeed())
                {
                    return;
                }
            }

            // The config flag chooses between the full and the simple success clip.
            AudioManager.Instance.PlaySE(Save.Config.EffectClearFxUsed ? _successBgmClip : _successBgmSimpleClip);
            App.Instance.Haptic();

            Complete().Forget();
        }

        public bool Refresh()
        {
            foreach (var kvp in _cottons)
            {
                kvp.Value.Init(this, kvp.Key);
            }

            return true;
        }
    }
}
