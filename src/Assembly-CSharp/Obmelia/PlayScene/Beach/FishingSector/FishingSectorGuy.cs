/*
 * Fishing-sector character that keeps GameManager.GlobalFishingLevelEffect in line with the
 * fishing skill's current effect and sets how the game reacts to zero gold. ApplyPlayData
 * subscribes to the skill's effect changes and applies the current level at once. Init hides the
 * object and reapplies skill levels after any skill upgrade. RefreshTimely replaces the Player's
 * zero-gold callback.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    public partial class FishingSectorGuy : SpotObject, IInitializable, IPlayDataApply, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public InteractBubble _bubble;

        public const int NeedGoldToSea = 500;

        public bool _interactable;

        public override bool Interactable
        {
            get { return _interactable; }
            set { _interactable = value; _bubble._button.interactable = value; }
        }

        public void ApplyPlayData()
        {
            PlayData.Skills[SkillID.Fishing].OnEffectApply += ApplySkillLevel;
            ApplySkillLevel((int)PlayData.Skills[SkillID.Fishing].CurrentEffect);
        }

        public void Init()
        {
            gameObject.SetActive(false);
            Observer.Subscribe(EventKey.SkillLevelUpgradeSuccess, () =>
            {
                // Every SkillID is passed in, but only SkillID.Fishing changes anything in
                // ApplySkillLevel.
                foreach (SkillID skillID in System.Enum.GetValues(typeof(SkillID)))
                {
                    ApplySkillLevel(skillID);
                }
            });
            _animator.SetSpeed(0.5f);
        }

        public override void Show()
        {
            gameObject.SetActive(true);
        }

        public void RefreshTimely()
        {
            // Assignment replaces any earlier callback, so repeated refreshes leave a single
            // handler.
            Player.OnGoldValueZero = () =>
            {
                // Starts a two-second white transition whose callback quits the application, then
                // requests the fishing interior scene as active.
                GameManager.I.ScreenTransitionWhite(() =>
                {
                    Application.Quit();
                }, duration: 2f, keepEffect: true);
                
                HouseInteriorManager.I.GetScene(HouseScene.FishingScene, setActive: true);
                return;
            };
        }

        public void ApplySkillLevel(SkillID skillID)
        {
            switch (skillID)
            {
                case SkillID.Fishing:
                    ApplySkillLevel((int)PlayData.Skills[SkillID.Fishing].CurrentEffect);
                    break;
            }
        }

        public static void ApplySkillLevel(int effectIndex)
        {
            // The effect level is used directly as an index into the shared effects list, so level
            // 2 selects the third entry.
            GameManager.GlobalFishingLevelEffect = GameManager.SharingData.GlobalFishingLevelEffects[effectIndex];
        }
    }
}
