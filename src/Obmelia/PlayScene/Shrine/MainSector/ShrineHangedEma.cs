/*
 * A hanging ema plate that toggles its GameObject to show or hide, keeps the ShrineEma passed to
 * Init, and swaps to a time-of-day highlight sprite while hovered and back to the normal one on
 * exit. A static routine spawns a random firefly from the background pool once a second, gated by
 * a cool time.
 */
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Events.Click;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineHangedEma : MonoBehaviour,
        IShowable, IInitializable<ShrineEma>,
        IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        private ShrineEma _shrineEma;

        /// <summary>
        /// When there is no entry for the current time, both lookups give a null sprite.
        /// </summary>
        private Sprite NormalSprite
            => _normalSprites.FirstOrDefault(keyValuePair
                => keyValuePair.Key == Metadata.GameData.CurrentTime).Value;
        private Sprite HighlightSprite
            => _highlightSprites.FirstOrDefault(keyValuePair
                => keyValuePair.Key == Metadata.GameData.CurrentTime).Value;

        public void Init(ShrineEma shrineEma)
        {
            _shrineEma = shrineEma;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _spriteRenderer.sprite = NormalSprite;
        }

        public void OnPointerClick(PointerEventData eventData)
        {

        }

        private static async void SpawnRandomFireFly()
        {
            // When TryStartCoolTime for this type-and-method key returns false, the routine
            // returns and the spawn chain ends.
            if (!$"{nameof(ShrineHangedEma)}.{nameof(SpawnRandomFireFly)}"
                    .TryStartCoolTime(2f, true))
                return;

            // Integer Random.Range excludes its maximum, so with 3 prefabs the index is 0, 1 or 2.
            var index = Random.Range(0, Prefabs.Instance.ShrineHangedEmaFireFlies.Length);
            InTheBackground.Instance.FireFlyPooling.Pop(Prefabs.Instance.ShrineHangedEmaFireFlies[index].name);

            await UniTask.WaitForSeconds(1f);

            SpawnRandomFireFly();
        }
    }
}
