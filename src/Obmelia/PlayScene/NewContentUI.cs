/*
 * Announces newly unlocked content with a modal panel that shows a localized name, plays an
 * optional effect and sound, and fades in. ShowUI wires the dim background, sets the text, creates
 * a new completion source, fades in, and then waits until OnCloseRequest completes that source.
 * ShowUI does not hide the panel when its wait ends, so the caller has to close it with CloseUI or
 * HideUI. HideUI ends the wait and closes in one step. ApplyLocalizeData redraws the text from the
 * stored key after a language change.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public struct NewContentUIData
    {
        /// <summary>
        /// A localization key, not display text; it is looked up in Init and again in
        /// ApplyLocalizeData.
        /// </summary>
        public string Name;

        public NewContentUIData(string name)
        {
            Name = name;
        }
    }

    public class NewContentUI : ClosableUI, IInitializable, IInitializable<NewContentUIData>
    {
        [SerializeField]
        public GameObject _mainPanel;
        [SerializeField]
        public CanvasGroup _canvasGroup;
        [SerializeField]
        public UnityEngine.UI.Button _dimImageButton;

        [Space]
        [SerializeField]
        public RectTransform _contentPanelRectTransform;
        [SerializeField]
        public UnityEngine.UI.Image _titleImage;
        [SerializeField]
        public UnityEngine.UI.Text _contentText;

        [Space]
        [SerializeField]
        public UnityEngine.ParticleSystem _effect;
        [SerializeField]
        public AudioClip _audioClip;

        public Sequence _sequence;

        /// <summary>
        /// Completed by a close request; ShowUI creates a new one for each showing so an earlier
        /// request cannot end a later wait.
        /// </summary>
        public UniTaskCompletionSource _closeRequest;
        public NewContentUIData _data;

        public void Init()
        {
            // Clearing first keeps repeated ShowUI calls from stacking close handlers on the dim
            // button.
            _dimImageButton.onClick.RemoveAllListeners();
            _dimImageButton.onClick.AddListener(OnCloseRequest);
        }
        
        public void Init(NewContentUIData data)
        {
            _data = data;
            _contentText.text = LocalizeManager.LocalizeText(data.Name);
        }
        
        public override async UniTask OpenUI()
        {
            _mainPanel.SetActive(true);
            _canvasGroup.alpha = 0f;
            if (_effect != null) _effect.Play();
            if (_audioClip != null) SoundManager.Instance?.Play(SoundType.SFX, _audioClip);

            // Killing the previous tween stops an earlier fade from still driving the alpha during
            // this one.
            _sequence?.Kill();
            _sequence = DOTween.Sequence().Append(_canvasGroup.DOFade(1f, 0.3f));
            await _sequence.AsyncWaitForCompletion();
        }
        
        public override UniTask CloseUI()
        {
            _sequence?.Kill();
            if (_effect != null) _effect.Stop();
            _canvasGroup.alpha = 0f;
            _mainPanel.SetActive(false);
            return UniTask.CompletedTask;
        }
        
        public override void OnCloseRequest()
        {
            // The null check covers requests made before any ShowUI, and TrySetResult lets a
            // second request pass without error.
            _closeRequest?.TrySetResult();
        }

        // Shows the new content and waits until the player clicks it away
        public async UniTask ShowUI(NewContentUIData data)
        {
            Init();
            Init(data);
            _closeRequest = new UniTaskCompletionSource();
            await OpenUI();
            await _closeRequest.Task;
        }

        public void HideUI()
        {
            OnCloseRequest();
            CloseUI().Forget();
        }

        public UniTask ApplyLocalizeData()
        {
            // Before any data is set the key is null, so there is nothing to redraw.
            if (_data.Name != null) _contentText.text = LocalizeManager.LocalizeText(_data.Name);
            return UniTask.CompletedTask;
        }
        
        public NewContentUI()
        {
        }
    }
}
