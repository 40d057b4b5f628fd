/*
 * Runs a clickable character in the shrine backyard. Hovering sets the preview tint to half alpha
 * and leaving sets it to zero alpha. A click first waits until the game is unpaused. It then makes
 * the skeleton fully opaque, plays a reaction animation and opens a talk popup with a random line
 * for the player's alias. Once the popup flow has made the character non-interactable, the
 * skeleton fades out over 10s and the animation that was playing before the click is restored.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Shrine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Shrine.Backyard.FoxGirl
{
    public partial class FoxGirl : SpotObject, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// Holds the current alpha fade; each new one kills the old first so two fades never fight
        /// over alpha.
        /// </summary>
        public Tween _tween;

        public List<DialogueData> TalkDialogueDatas
        {
            get
            {
                // Two named aliases have their own dialogue lists; any other alias uses the "ETC"
                // list. The asset is loaded on every read.
                switch (Player.Instance.Alias)
                {
                    case "폭쇼":
                        return Addressables.Load<SerializableDictionary<string, List<DialogueData>>>(Addrs
                            .ShrineBackyardFoxgirlTalkDialogue).Value["폭쇼"];

                    case "냥":
                        return Addressables.Load<SerializableDictionary<string, List<DialogueData>>>(Addrs
                            .ShrineBackyardFoxgirlTalkDialogue).Value["냥"];
                    
                    default:
                        return Addressables.Load<SerializableDictionary<string, List<DialogueData>>>(Addrs
                            .ShrineBackyardFoxgirlTalkDialogue).Value["ETC"];
                }
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);

            _skeltonGraphic.preview.color = new Color(1f, 1f, 1f, 0.5f);
            Debug.Log($"<color=red>Pointer Enter : {eventData.pointerEnter}</color>");
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);

            _skeltonGraphic.preview.color = new Color(1f, 1f, 1f, 0f);
            Debug.Log($"<color=red>Pointer Exit : {eventData.pointerEnter}</color>");
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);

            if (!IsInteractable) return;
            // Polls until time scale is nonzero, so a click during a pause is held back rather
            // than dropped.
            await UniTask.WaitWhile(() => Time.timeScale == 0);

            string originalAnimation = GetAnimation();

            // Kill(true) completes the running fade first, so the alpha set on the next line is
            // not overwritten by it.
            _tween?.Kill(true);
            _skeltonGraphic.Skeleton.A = 1;
            PlayAnimation(SpotAnimation.IsCat ? ComAnim.A : ComAnim.F);

            // Not awaited; the next wait polls IsInteractable instead, which OpenTalkPopup sets to
            // false once the popup call returns.
            OpenTalkPopup();
            
            await UniTask.WaitUntil(() => !IsInteractable);

            _skeltonGraphic.preview.color = new Color(1f, 1f, 1f, 0f);

            _tween?.Kill(true);
            // Tweens alpha from its current value to 0 over 10s; onComplete pins it to exactly 0.
            _tween = DOTween.To(() => _skeltonGraphic.Skeleton.A, value => _skeltonGraphic.Skeleton.A = value, 0,
                10f);
            _tween.onComplete = () => _skeltonGraphic.Skeleton.A = 0;

            PlayAnimation(originalAnimation);
        }

        public void RefreshTimely()
        {
            _skeltonGraphic.preview.color = _shrine.BackgroundColor;
        }

        public async void OpenTalkPopup()
        {
            await PopupManager.Instance.OpenPopup(TalkDialogueDatas.Random());
            
            // Disabled only after the popup await returns; this is the signal OnPointerClick is
            // waiting for.
            IsInteractable = false;
            _interactionTimer.Restart();
        }
    }
}
