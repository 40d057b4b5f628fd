using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event.Talk
{
    public class NewTalkEventModule : MonoBehaviour, IInitializable, IInitializable<NewTalkEventBase>
    {
        [SerializeField] public Camera _camera;
        [SerializeField] public Image _whiteImage;
        [Space]
        [SerializeField] public TalkSelectionButton _buttonPrefab;
        [SerializeField] public CanvasGroup _buttonCanvasGroup;
        [SerializeField] public RectTransform _buttonParent;
        [SerializeField] public Transform _buttonPoolParent;
        [Space]
        [SerializeField] public CanvasGroup _interactPanelCanvasGroup;

        [SerializeField] public ParticleSystem _favorBlingEffect;

        [SerializeField] public Slider _favorSlider;
        [SerializeField] public Text _favorDeltaText;

        [SerializeField] public Slider _vitalitySlider;
        [SerializeField] public Text _vitalityDeltaText;

        [SerializeField] public Button _endButton;

        [Space]
        [SerializeField] public SpriteRenderer _heartPrefab;
        [SerializeField] public Transform _heartParent;

        [Space]
        [SerializeField] public AudioClip _shakeSound;
        [SerializeField] public AudioClip _increaseClip;
        [SerializeField] public AudioClip _heartClip;

        public readonly ObjectPool<SpriteRenderer> HeartPool = new();
        public readonly List<SpriteRenderer> ActiveHearts = new();

        public readonly ObjectPool<TalkSelectionButton> ButtonPool = new();
        public readonly List<TalkSelectionButton> ActiveButtons = new();

        public int _vitality;
        public int _favorGage;
        public bool _isEnd;

        public int Vitality
        {
            get => _vitality;
        }

        public int FavorGage
        {
            get => _favorGage;
            set
            {
                _favorGage = value;
                _favorSlider.value = (float)FavorGage / _talkEvent.EndDialogueDatas.Count;
            }
        }

        public int HeartCount { get; set; }

        public bool IsEnd
        {
            get => _isEnd;
            set => _isEnd = value;
        }

        public bool Interactable
        {
            get => _interactable;
            set => _interactPanelCanvasGroup.blocksRaycasts = _interactable = value;
        }

        public NewTalkEventBase _talkEvent;

        public Sequence _cameraShakeSequence;
        public Sequence _favorGageSequence;
        public Sequence _vitalitySequence;
        public Sequence _heartSequence;
        public bool _isInit;
        public bool _isSelected;

        public float _degree;
        public int CallReference;

        public bool _interactable;

        public readonly Dictionary<SkeletonAnimation, Sequence> HalfBodySequences = new();

        public void Init()
        {
            if (_isInit)
                return;

            _isInit = true;

            HeartPool.CreateObject = _ =>
            {
                var heart = Instantiate(_heartPrefab, _heartParent);
                heart.color = heart.color.WithA(0f);
                return heart;
            };
            HeartPool.DestroyObject = heart =>
            {
                heart.DOKill();
                Destroy(heart.gameObject);
            };
            ButtonPool.CreateObject = _ => Instantiate(_buttonPrefab, _buttonPoolParent);
            ButtonPool.DestroyObject = Destroy;
        }

        public void Init(NewTalkEventBase talkEvent)
        {
            Init();

            _isSelected = false;

            _whiteImage.DOFade(0.0f, 0.25f);

            _talkEvent = talkEvent;

            SoundManager.Instance.PlaySE(_shakeSound);
        }

        public async UniTask ShowSelection(List<TalkButtonData> datas)
        {
            var currentCount = datas.Count;

            while (ActiveButtons.Count < currentCount)
            {
                var button = ButtonPool.Spawn();
                ActiveButtons.Add(button);
            }
            while (ActiveButtons.Count > currentCount)
            {
                var button = ActiveButtons.ExtractLast();
                ButtonPool.Despawn(button);
            }
            foreach (var button in ActiveButtons)
            {
                button.gameObject.SetActive(false);
            }

            for (var i = 0; i < currentCount; i++)
            {
                var button = ActiveButtons[i];

                button.gameObject.SetActive(true);

                button.Init(datas[i]);
                button.transform.SetParent(_buttonParent, false);
                button.OnSelect = () => _isSelected = true;
                button.GetComponentInChildren<Animator>().SetTrigger("Reset");

                await UniTask.Delay(TimeSpan.FromSeconds(0.1f));
            }
        }

        public async UniTask IncreaseFavorGage(int amount)
        {
            var prev = FavorGage;
            _favorGage += amount;
            var after = FavorGage;

            var heartIncreaseCount = 0;
            Sequence dotweening()
            {
                var sequence = DOTween.Sequence();

                for (var count = prev + 1; count <= after; count++)
                {
                    var countRef = count;
                    sequence.AppendCallback(() =>
                    {
                        var dialogue = _talkEvent.EndDialogueDatas[countRef - 1];
                        dialogue.TriggerDialogue();

                        if (!dialogue.DisplayHeartMat)
                            return;

                        heartIncreaseCount++;
                        SoundManager.Instance.PlaySE(_heartClip);

                        var heart = HeartPool.Spawn();
                        if (heart.transform.parent != _heartParent)
                            heart.transform.SetParent(_heartParent);
                        heart.color = heart.color.WithA(0);
                        heart.transform.localScale = Vector3.one;
                        heart.transform.position = _favorSlider.fillRect.position;
                        ActiveHearts.Add(heart);

                        DOTween.Sequence()
                            .Append(heart.DOFade(1, 1))
                            .Append(heart.transform.DOScale(1.2f, 1))
                            .Append(heart.DOFade(0, 1))
                            .Join(heart.transform.DOScale(1.5f, 1))
                            .OnComplete(() =>
                            {
                                ActiveHearts.Remove(heart);
                                HeartPool.Despawn(heart);
                            })
                            .SetUpdate(true);
                    });
                }
                sequence.SetUpdate(true);

                return sequence;
            }

            void changeText()
            {
                var originalDeltaTextPosition = _favorDeltaText.rectTransform.anchoredPosition;
                _favorDeltaText.DOKill();
                _favorDeltaText.rectTransform.DOKill();
                _favorDeltaText.gameObject.SetActive(true);
                _favorDeltaText.color = _favorDeltaText.color.WithA(1);
                _favorDeltaText.text = $"好感度 +{amount}";
                DOTween.Sequence()
                    .Append(_favorDeltaText.rectTransform.DOAnchorPosY(originalDeltaTextPosition.y + 10, 2f).SetEase(Ease.OutQuart))
                    .Append(_favorDeltaText.DOFade(0, 0.35f))
                    .AppendCallback(() =>
                    {
                        _favorDeltaText.rectTransform.anchoredPosition = originalDeltaTextPosition;
                        _favorDeltaText.gameObject.SetActive(false);
                    })
                    .SetUpdate(true);
            }

            Sequence changeGage()
            {
                return DOTween.Sequence()
                    .AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySE(_increaseClip);
                        _favorBlingEffect.Play();
                    })
                    .Append(_favorSlider.DOValue(
                        (float)after / _talkEvent.EndDialogueDatas.Count,
                        amount * 0.25f))
                    .Join(_favorSlider.image.DOColor(Color.white, 0.1f)
                        .SetLoops(amount, LoopType.Yoyo))
                    .AppendCallback(() => _favorSlider.image.color = Color.white)
                    .SetUpdate(true);
            }

            changeText();

            _favorGageSequence?.Kill();
            _favorGageSequence = DOTween.Sequence()
                .Append(dotweening())
                .Join(changeGage())
                .SetUpdate(true);

            await _favorGageSequence.AsyncWaitForCompletion();

            HeartCount += heartIncreaseCount;
        }

        public bool DecreaseVitality(int amount)
        {
            var prev = Vitality;
            _vitality -= amount;
            var after = Vitality;
            _vitalitySlider.value = prev;
            _vitalitySequence?.Kill();
            _vitalitySequence = DOTween.Sequence()
                .Append(_vitalitySlider.DOValue(after, 0.5f))
                .SetUpdate(true);

            return Vitality > 0;
        }

        public async UniTask SetHalfbody(SkeletonAnimation skeletonAnimation, string animationName)
        {
            _interactPanelCanvasGroup.SetVisible(false);

            if (HalfBodySequences.TryGetValue(skeletonAnimation, out var previous))
                previous.Kill();

            const float duration = 0.25f;
            var originalSkeletonPosition = skeletonAnimation.transform.localPosition;

            Sequence changeHalfBody()
            {
                return DOTween.Sequence()
                    .Append(DOVirtual.Float(0, 1, duration, value => _whiteImage.color = new Color(1, 1, 1, value)))
                    .AppendCallback(() =>
                    {
                        foreach (var button in ActiveButtons)
                            button.gameObject.SetActive(false);
                        skeletonAnimation.AnimationState.SetAnimation(0, animationName, false);
                        skeletonAnimation.transform.localPosition = originalSkeletonPosition + Vector3.up;
                    })
                    .Append(DOVirtual.Float(1, 0, duration, value => _whiteImage.color = new Color(1, 1, 1, value)))
                    .Join(skeletonAnimation.transform.DOLocalMoveY(originalSkeletonPosition.y, duration))
                    .AppendCallback(() => HalfBodySequences.Remove(skeletonAnimation))
                    .SetUpdate(true);
            }

            var sequence = changeHalfBody();
            HalfBodySequences[skeletonAnimation] = sequence;

            await sequence.AsyncWaitForCompletion();
        }

        public async UniTask ShakeCamera()
        {
            var originalCameraPosition = _camera.transform.localPosition;

            _cameraShakeSequence?.Kill();
            _cameraShakeSequence = DOTween.Sequence()
                .Append(_camera.transform.DOShakePosition(0.5f, 0.3f))
                .OnComplete(() => _camera.transform.localPosition = originalCameraPosition)
                .SetUpdate(true);

            await _cameraShakeSequence.AsyncWaitForCompletion();
        }

        public async UniTask Ready()
        {
            foreach (var item in _favorSlider.GetComponentsInChildren<Image>())
            {
                item.gameObject.SetActive(true);
            }
            _interactPanelCanvasGroup.SetVisible(true);
        }

        public async UniTask End()
        {
            _cameraShakeSequence?.Kill();
            _camera.transform.localPosition = Vector3.zero;
            _interactPanelCanvasGroup.SetVisible(false);
            _endButton.gameObject.SetActive(true);
            IsEnd = true;
        }

        public void Update()
        {
#if UNITY_EDITOR
            if (!Application.isPlaying)
                return;
#endif

            var percent = _vitalitySlider.maxValue > 0 ? Vitality / _vitalitySlider.maxValue : 0f;
            var vitalityMaterial = _vitalitySlider.transform.GetChild(2).GetComponent<Image>().material;
            vitalityMaterial.SetFloat("_Percent", percent);
            vitalityMaterial.SetFloat("_Force", 1 - percent);
            _vitalityDeltaText.color = Color.Lerp(Color.red, Color.white, percent);
        }
    }
}
