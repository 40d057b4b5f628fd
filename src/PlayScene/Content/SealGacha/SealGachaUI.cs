/*
 * Drives the seal gacha screen. OpenUI and CloseUI fade the canvas group in and out over 0.5
 * seconds. PlayGachaAnimation plays one long DOTween sequence from CreateGachaSequence while the
 * play scene is locked and UI interaction is off, and turns both back on only after the sequence
 * completes. That sequence slides the bread and the gacha panel in and wiggles the seal, starts
 * the seal gacha content and shows the sprite for the given item, then flies the bread out and
 * back and reveals the seal. It then makes sure a gacha item exists, slides everything out, spends
 * one Level cost and selects the seal image.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Content;
using Evlevex.PlayScene;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class SealGachaUI : ClosableUI, IInitializable<SealGacha>
    {
        [SerializeField]
        public CanvasGroup _canvasGroup = default;

        [SerializeField]
        public Button _dimImageButton = default;
        [SerializeField]
        public RectTransform _gachaPanelRectTransform = default;
        [SerializeField]
        public RectTransform _breadRectTransform = default;

        [SerializeField]
        public Image _breadUpPartImage = default;
        [SerializeField]
        public Image _sealImage = default;
        [SerializeField]
        public GameObject _sealBack = default;

        /// <summary>
        /// Maps each item ID to the seal sprite shown for it; an ID with no entry gives a null
        /// sprite.
        /// </summary>
        [Space]

        [SerializeField]
        public SerializedDictionary<ItemID, Sprite> _sealSprites = default;

        /// <summary>
        /// Played twice per gacha: once as the panel lands and once as the seal leaves.
        /// </summary>
        [SerializeField]
        public AudioClip _pickAudioClip = default;
        [SerializeField]
        public AudioClip _openAudioClip = default;
        [SerializeField]
        public AudioClip _sealAudioClip = default;

        public SealGacha _sealGacha = default;

        /// <summary>
        /// Shared by the open and close fades; each call replaces the reference with a new
        /// sequence.
        /// </summary>
        public Sequence _showAndHideSequence = default;
        /// <summary>
        /// Set by PlayGachaAnimation for the length of its wait and cleared afterwards.
        /// </summary>
        public Sequence _gachaSequence = default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(SealGacha sealGacha)
        {
            _sealGacha = sealGacha;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask PlayGachaAnimation(ItemID itemID)
        {
            // Any running dialogue is completed before the scene is locked.
            await MainManager.I.CompleteDialogueCoroutine();

            // While this lock is set, ContentManager skips its timed ticks and refreshes, so the
            // current content gets neither until the animation ends.
            TutorialManager.I.LockPlayScene = true;

            MainManager.I.SetUIInteractable(false);

            // The new sequence is not started explicitly; DOTween auto-plays new sequences by
            // default.
            _gachaSequence = CreateGachaSequence(itemID);

            // Execution resumes only after the whole sequence completes, so the lock and the
            // disabled UI cover all of it.
            await _gachaSequence.AsyncWaitForCompletion();

            _gachaSequence = null;

            MainManager.I.SetUIInteractable(true);

            // Unlocking happens in the reverse order of locking.
            TutorialManager.I.LockPlayScene = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask OpenUI()
        {
            // Fades the canvas group in over 0.5 seconds and waits for the fade to finish.
            _showAndHideSequence = _canvasGroup.CreateShowSequence("sealGachaUI", 0.5f);

            await _showAndHideSequence.AsyncWaitForCompletion();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask CloseUI()
        {
            _showAndHideSequence = _canvasGroup.CreateHideSequence("sealGachaUI", 0.5f);

            await _showAndHideSequence.AsyncWaitForCompletion();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCloseRequest()
        {
            // The returned task is discarded, so the close fade keeps running after this method
            // returns.
            CloseUI();
        }
        #region Animation

        /// <summary>
        /// Builds the whole choreography as one sequence. Phases are chained with Append, and each
        /// Join starts together with the step before it. Each InsertCallback at sequence.Duration()
        /// lands at the end of what has been built so far, and the Join calls after it are grouped
        /// at that moment. Bread and panel rise from 540 units below, the dim layer fades to full
        /// opacity (255/255f), and the seal wiggles through 4 yoyo loops of 0.15 seconds, 0.6
        /// seconds in all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence CreateGachaSequence(ItemID itemID)
        {
            // A sequence still held in the field is pushed to its end state before a new one is
            // built over the same transforms.
            _gachaSequence?.Complete();
            _gachaSequence.KillDelete();

            // The bread's starting transform is captured when the sequence is built and written
            // back by a callback near the end, before the bread's last slide-in from below.
            Vector2 originBreadPosition = _breadRectTransform.anchoredPosition;
            Quaternion originBreadRotation = _breadRectTransform.localRotation;
            Vector3 originBreadScale = _breadRectTransform.localScale;

            Sequence sequence = DOTween.Sequence();

            sequence.AppendCallback(() => 
			{
				// Opening step: the cursor goes to drag mode, the item cursor panel closes and the
				// cursor's selection is cleared, all before any tween plays.
				PlayerController.I.CursorModeDrag();

                MainManager.I.CloseCursorUIPanel("sealGachaWithItemUIPanel");

                MainManager.I._cursorUI.CurrentSelectedObject = null;
            })
                .Append(_dimImageButton.DOFade(255/255f, 0.5f).From(0f).SetEase(Easing.OutExpo))
            
            .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.5f).From(new Vector2(0f, -540f)).SetEase(Easing.OutExpo))
            .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f).From(new Vector3(0f, 0f, 10f)).SetEase(Easing.OutExpo))
            
            .AppendCallback(() => _breadUpPartImage.gameObject.SetActive(true))
            .Append(_gachaPanelRectTransform.DOAnchorPos(Vector2.zero, 0.5f).From(new Vector2(0f, -540f)).SetEase(Easing.OutExpo))
            .Join(_gachaPanelRectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f).From(new Vector3(0f, 0f, -10f)).SetEase(Easing.OutExpo))
            .InsertCallback(sequence.Duration(), () => SoundManager.I.PlaySE(_pickAudioClip))
                .Join(_sealBack.transform.DOScale(new Vector2(1f, 1f), 0.5f).From(new Vector2(1.15f, 1.15f)).SetEase(Easing.OutExpo))
                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 15f), 0.15f).From(new Vector3(0f, 0f, 0f)).SetEase(Easing.OutExpo).SetLoops(4, LoopType.Yoyo))

                .Join(_sealImage.rectTransform.DOScale(new Vector2(1.15f, 1.15f), 0.5f).From(new Vector2(1f, 1f)).SetEase(Easing.OutExpo))
                .Join(_sealBack.transform.DOShakeRotation(1f, new Vector3(0f, 0f, 15f), 10, 0.01f, false, ShakeRandomnessMode.Harmonic).From(new Vector3(0f, 0f, 0f)).SetEase(Easing.OutElastic))

            .AppendCallback(() => 
            {
                // Runs after the wiggle group: the seal gacha content is made the selected content
                // and played here, partway through the animation, and the toggler panel blinks.
                ContentManager.I.CurrentSelectedContent = ContentManager.I._contents[ContentID.SealGacha];
                ContentManager.I.PlayContent(ContentID.SealGacha);

                MainManager.I.BlinkUI("sealGachaTogglerUIPanel");

                // An item with no sprite entry leaves result null, so the seal image is left
                // without a sprite.
                _sealSprites.TryGetValue(itemID, out Sprite result);

                // After this callback, the bread flies 1600 units right and re-enters from -900
                // after 0.25 seconds. The seal and its back then scale and rotate up from zero and
                // -90 degrees after a 0.5-second delay. The open sound plays with a slight random
                // pitch, the seal sound follows 0.15 seconds later, and eight 0.025-second yoyo
                // loops add a 0.2-second jitter.
                _sealImage.sprite = result;
            })
                .Append(_breadRectTransform.DOAnchorPos(new Vector2(1600f, 0f), 0.5f).SetEase(Easing.InExpo))
            .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).SetEase(Easing.InExpo))
            
            .Append(_sealBack.transform.DOScale(new Vector2(0f, 0f), 0.15f).From(new Vector2(1f, 1f)).SetEase(Easing.InExpo))
            .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.25f).From(new Vector2(-900f, 0f)).SetEase(Easing.InExpo).SetDelay(0.25f))
            .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.25f).From(new Vector2(0f, 0f)).SetEase(Easing.InExpo).SetDelay(0.25f))

            .AppendCallback(() => MainManager.I._cursorUI.RefreshUI())
                .Append(_sealImage.rectTransform.DOScale(new Vector2(1.15f, 1.15f), 0.25f).From(new Vector2(0f, 0f)).SetEase(Easing.InExpo).SetDelay(0.5f))
                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.25f).From(new Vector3(0f, 0f, -90f)).SetEase(Easing.InExpo).SetDelay(0.5f))
                .Join(_sealBack.transform.DOScale(new Vector2(1.15f, 1.15f), 0.25f).From(new Vector2(0f, 0f)).SetEase(Easing.InExpo).SetDelay(0.5f))
                .Join(_sealBack.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.25f).From(new Vector3(0f, 0f, -90f)).SetEase(Easing.InExpo).SetDelay(0.5f))

                .InsertCallback(sequence.Duration(), () => SoundManager.I.PlaySE(_openAudioClip, pitchRandom: 0.02f))
            .InsertCallback(sequence.Duration() + 0.15f, () => SoundManager.I.PlaySE(_sealAudioClip))
                .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.1f).From(new Vector2(-20f, -20f)).SetEase(Easing.OutExpo))
                .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f).From(new Vector3(0f, 0f, 10f)).SetEase(Easing.OutExpo))
                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f).From(new Vector3(0f, 0f, -20f)).SetEase(Easing.OutExpo))

                .Join(_sealBack.transform.DOShakeRotation(1f, new Vector3(0f, 0f, 15f), 10, 0.01f, false, ShakeRandomnessMode.Harmonic).From(new Vector3(0f, 0f, 0f)).SetEase(Easing.OutElastic))

                .Join(_sealImage.rectTransform.DOAnchorPos(Vector2.zero, 0.025f).From(new Vector2(-10f, -20f)).SetEase(Easing.OutExpo).SetLoops(8, LoopType.Yoyo))
                .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.025f).From(new Vector2(-10f, -5f)).SetEase(Easing.OutExpo).SetLoops(8, LoopType.Yoyo))

            .InsertCallback(sequence.Duration(), () => 
            {
                // Runs at the end of the jitter. It keeps calling GachaManager's refresh until the
                // seal gacha holds an item, so both UI refreshes below see one. The seal back,
                // bread and seal then shrink, fly and rotate out over 0.5 seconds.
                while(_sealGacha.GachaItemID == ItemID.Null)
                    GachaManager.I.ForceRefreshGacha();

                _sealGacha.SealUI.RefreshUI();
                _sealGacha.GachaActionUI.RefreshUI();
            })
                .Join(_sealBack.transform.DOScale(new Vector2(0f, 0f), 0.15f).From(new Vector2(1.15f, 1.15f)).SetEase(Easing.InExpo))
                .Join(_breadRectTransform.DOAnchorPos(new Vector2(1600f, 0f), 0.5f).SetEase(Easing.InExpo))
                .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).SetEase(Easing.InExpo))

                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, -45f), 0.5f).SetEase(Easing.InExpo))
                .Join(_sealImage.rectTransform.DOScale(new Vector2(0.85f, 0.85f), 0.5f).From(new Vector2(1.15f, 1.15f)).SetEase(Easing.InExpo))

            .AppendCallback(() =>
            {
                // Restores the values captured at build time, undoing the bread's fly-out before
                // it slides back up from 540 units below while the panel drops 540 units and tilts
                // away.
                _breadRectTransform.localPosition = originBreadPosition;
                _breadRectTransform.localRotation = originBreadRotation;
                _breadRectTransform.localScale = originBreadScale;
            })

            .InsertCallback(sequence.Duration(), () => SoundManager.I.PlaySE(_pickAudioClip))
                .Join(_sealImage.rectTransform.DOScale(new Vector2(0f, 0f), 0.5f).From(new Vector2(0.85f, 0.85f)))
                .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.5f).From(new Vector2(0f, -540f)).SetEase(Easing.OutExpo))
                .Join(_gachaPanelRectTransform.DOAnchorPos(new Vector2(0f, -540f), 0.5f).SetEase(Easing.OutExpo))
            .Join(_gachaPanelRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).SetEase(Easing.OutExpo))

            .AppendCallback(() => _breadUpPartImage.gameObject.SetActive(false))
                .Append(_dimImageButton.DOFade(0f, 0.5f).SetEase(Easing.OutExpo))

            .AppendCallback(() => ContentManager.I.EndPlayingContent())
            .AppendCallback(() => 
            {
                // Final step, reached after the dim layer has faded out and EndPlayingContent has
                // spent one Level cost: the seal image becomes the cursor's selection and the
                // cursor returns to select mode.
                MainManager.I._cursorUI.CurrentSelectedObject = _sealImage.gameObject;
                
                MainManager.I._cursorUI.RefreshUI();

                PlayerController.I.CursorModeSelect();
            });
        
                return sequence;
        }

        /// <summary>
        /// Builds the same choreography as CreateGachaSequence, with these differences: the content
        /// is played through PlaySelectedContent, the seal shown is drawn at random instead of from
        /// a passed item, and the gacha is refreshed through the seal gacha itself. There is no
        /// step restoring the bread's transform, and the final dim fade starts explicitly from full
        /// opacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence CreateShowAndHideSequence()
        {
            // Resets _showAndHideSequence, the same field that OpenUI and CloseUI overwrite with
            // their fade sequences.
            _showAndHideSequence?.Complete();
            _showAndHideSequence.KillDelete();

            Sequence sequence = DOTween.Sequence();

            sequence.AppendCallback(() => 
			{
				PlayerController.I.CursorModeDrag();

                MainManager.I.CloseCursorUIPanel("sealGachaWithItemUIPanel");

                MainManager.I.CursorUI.CurrentSelectedObject = null;
            })
                .Append(_dimImageButton.DOFade(255/255f, 0.5f).From(0f).SetEase(Easing.OutExpo))
            
            .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.5f).From(new Vector2(0f, -540f)).SetEase(Easing.OutExpo))
            .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f).From(new Vector3(0f, 0f, 10f)).SetEase(Easing.OutExpo))
            
            .AppendCallback(() => _breadUpPartImage.gameObject.SetActive(true))
            .Append(_gachaPanelRectTransform.DOAnchorPos(Vector2.zero, 0.5f).From(new Vector2(0f, -540f)).SetEase(Easing.OutExpo))
            .Join(_gachaPanelRectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f).From(new Vector3(0f, 0f, -10f)).SetEase(Easing.OutExpo))
            .InsertCallback(sequence.Duration(), () => SoundManager.I.PlaySE(_pickAudioClip))
                .Join(_sealBack.transform.DOScale(new Vector2(1f, 1f), 0.5f).From(new Vector2(1.15f, 1.15f)).SetEase(Easing.OutExpo))
                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 15f), 0.15f).From(new Vector3(0f, 0f, 0f)).SetEase(Easing.OutExpo).SetLoops(4, LoopType.Yoyo))

                .Join(_sealImage.rectTransform.DOScale(new Vector2(1.15f, 1.15f), 0.5f).From(new Vector2(1f, 1f)).SetEase(Easing.OutExpo))
                .Join(_sealBack.transform.DOShakeRotation(1f, new Vector3(0f, 0f, 15f), 10, 0.01f, false, ShakeRandomnessMode.Harmonic).From(new Vector3(0f, 0f, 0f)).SetEase(Easing.OutElastic))

            .AppendCallback(() => 
            {
                ContentManager.I.CurrentSelectedContent = ContentManager.I._contents[ContentID.SealGacha];
                // The line above has just selected the seal gacha, so this plays the same object
                // that PlayContent(ContentID.SealGacha) would.
                ContentManager.I.PlaySelectedContent();

                MainManager.I.BlinkUI("sealGachaTogglerUIPanel");

                // The index comes from the Items random stream named for the seal and ranges over
                // the item list for the seal gacha's ItemSelectMethod.
                ItemManager.I._items[_sealGacha.ItemSelectMethod]._items.TryGetValueFromIndex(RandomManager.GetRandom(RandomManager.Type.Items, "SealGacha_Seal").Range(0, ItemManager.I._items[_sealGacha.ItemSelectMethod]._items.Count), out ItemID resultItemID);

                _sealSprites.TryGetValue(resultItemID, out Sprite result);

                _sealImage.sprite = result;
            })
            .Append(_breadRectTransform.DOAnchorPos(new Vector2(1600f, 0f), 0.5f).SetEase(Easing.InExpo))
            .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).SetEase(Easing.InExpo))
            
            .Append(_sealBack.transform.DOScale(new Vector2(0f, 0f), 0.15f).From(new Vector2(1f, 1f)).SetEase(Easing.InExpo))
            .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.25f).From(new Vector2(-900f, 0f)).SetEase(Easing.InExpo).SetDelay(0.25f))
            .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.25f).From(new Vector2(0f, 0f)).SetEase(Easing.InExpo).SetDelay(0.25f))

            .AppendCallback(() => MainManager.I.CursorUI.RefreshUI())
                .Append(_sealImage.rectTransform.DOScale(new Vector2(1.15f, 1.15f), 0.25f).From(new Vector2(0f, 0f)).SetEase(Easing.InExpo).SetDelay(0.5f))
                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.25f).From(new Vector3(0f, 0f, -90f)).SetEase(Easing.InExpo).SetDelay(0.5f))
                .Join(_sealBack.transform.DOScale(new Vector2(1.15f, 1.15f), 0.25f).From(new Vector2(0f, 0f)).SetEase(Easing.InExpo).SetDelay(0.5f))
                .Join(_sealBack.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.25f).From(new Vector3(0f, 0f, -90f)).SetEase(Easing.InExpo).SetDelay(0.5f))

                .InsertCallback(sequence.Duration(), () => SoundManager.I.PlaySE(_openAudioClip, pitchRandom: 0.02f))
            .InsertCallback(sequence.Duration() + 0.15f, () => SoundManager.I.PlaySE(_sealAudioClip))
                .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.1f).From(new Vector2(-20f, -20f)).SetEase(Easing.OutExpo))
                .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f).From(new Vector3(0f, 0f, 10f)).SetEase(Easing.OutExpo))
                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f).From(new Vector3(0f, 0f, -20f)).SetEase(Easing.OutExpo))

                .Join(_sealBack.transform.DOShakeRotation(1f, new Vector3(0f, 0f, 15f), 10, 0.01f, false, ShakeRandomnessMode.Harmonic).From(new Vector3(0f, 0f, 0f)).SetEase(Easing.OutElastic))

                .Join(_sealImage.rectTransform.DOAnchorPos(Vector2.zero, 0.025f).From(new Vector2(-10f, -20f)).SetEase(Easing.OutExpo).SetLoops(8, LoopType.Yoyo))
                .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.025f).From(new Vector2(-10f, -5f)).SetEase(Easing.OutExpo).SetLoops(8, LoopType.Yoyo))

            .InsertCallback(sequence.Duration(), () => 
            {
                // Loops until the seal gacha reports an item, calling its own ForceRefreshGacha
                // rather than GachaManager's.
                while(_sealGacha.GachaItemID == ItemID.Null)
                    _sealGacha.ForceRefreshGacha();

                _sealGacha.SealUI.RefreshUI();
                _sealGacha.GachaActionUI.RefreshUI();
            })
                .Join(_sealBack.transform.DOScale(new Vector2(0f, 0f), 0.15f).From(new Vector2(1.15f, 1.15f)).SetEase(Easing.InExpo))
                .Join(_breadRectTransform.DOAnchorPos(new Vector2(1600f, 0f), 0.5f).SetEase(Easing.InExpo))
                .Join(_breadRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).SetEase(Easing.InExpo))

                .Join(_sealImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, -45f), 0.5f).SetEase(Easing.InExpo))
                .Join(_sealImage.rectTransform.DOScale(new Vector2(0.85f, 0.85f), 0.5f).From(new Vector2(1.15f, 1.15f)).SetEase(Easing.InExpo))

            .InsertCallback(sequence.Duration(), () => SoundManager.I.PlaySE(_pickAudioClip))
                .Join(_sealImage.rectTransform.DOScale(new Vector2(0f, 0f), 0.5f).From(new Vector2(0.85f, 0.85f)))
                .Join(_breadRectTransform.DOAnchorPos(Vector2.zero, 0.5f).From(new Vector2(0f, -540f)).SetEase(Easing.OutExpo))
                .Join(_gachaPanelRectTransform.DOAnchorPos(new Vector2(0f, -540f), 0.5f).SetEase(Easing.OutExpo))
            .Join(_gachaPanelRectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.5f).SetEase(Easing.OutExpo))

            .AppendCallback(() => _breadUpPartImage.gameObject.SetActive(false))
                .Append(_dimImageButton.DOFade(0f, 0.5f).SetEase(Easing.OutExpo).From(255/255f))

            .AppendCallback(() => ContentManager.I.EndPlayingContent())

            .AppendCallback(() => 
            {
                // Same final step as CreateGachaSequence, reached after EndPlayingContent has
                // spent one Level cost.
                MainManager.I.CursorUI.CurrentSelectedObject = _sealImage.gameObject;
                
                MainManager.I.CursorUI.RefreshUI();

                PlayerController.I.CursorModeSelect();
            });

            return sequence;
        }

        #endregion
    }
}
