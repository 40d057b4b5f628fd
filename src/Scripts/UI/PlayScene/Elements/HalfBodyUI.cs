using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    
    public struct HalfBodyState
    {
        public string Name;

        public HalfBodyBase HalfBody;


        public HalfBodyState(string name, HalfBodyBase halfBody)
        {
            Name     = name;

            HalfBody = halfBody;
        }
    }

    public class HalfBodyUI : MonoBehaviour, IInitializable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public GameObject _dimImage;

        [Space]
        [SerializeField] public SerializedDictionary<HalfBodyPosition, Transform> _halfBodyParents;

        public Dictionary<HalfBodyPosition, HalfBodyState> _currentHalfBodies;


        public Sequence _sequence;


        public void Init()
        {
            _currentHalfBodies = new() { { HalfBodyPosition.Left,   new() { HalfBody = null } },
                                         { HalfBodyPosition.Center, new() { HalfBody = null } },
                                         { HalfBodyPosition.Right,  new() { HalfBody = null } } };
        }


        public string ActivateHalfBody(HalfBodyPosition position)
        {
            if (_currentHalfBodies.IfNotNull(out var halfBodyDataDictionary) is false)
            {
                return null;
            }

            var activeHalfBody = halfBodyDataDictionary.FirstOrDefault(state => state.Value.HalfBody is not null && state.Value.HalfBody.gameObject.activeSelf);
            var activeName = activeHalfBody.Value.Name;

            if (activeHalfBody.Value.HalfBody.IfNotNull(out var halfBody))
            {
                halfBody.gameObject.SetActive(false);
            }


            var data = halfBodyDataDictionary[position];
            if (data.Name == activeName)
            {
                // 이미 특정 위치에 같은 HalfBody가 활성화 되어 있는 경우

                if (data.HalfBody.IfNotNull(out var targetHalfBody))
                {
                    targetHalfBody.gameObject.SetActive(true);
                }
            }
            return activeName;
        }
        
        public void SetActiveDimImage(bool isActive)
        {
#if UNITY_EDITOR
            var before = _dimImage.activeSelf;
            
            bool isChange = before != isActive; 
            if (isChange)
                Debug.Log($"딤 이미지의 활성화 상태를 '{before}'에서 '{isActive}'로 변경합니다.");
#endif

            _dimImage.SetActive(isActive);
        }
        public void ChangePosition(HalfBodyPosition position, string name)
        {
            var to = _currentHalfBodies[position];

            var data = _currentHalfBodies.FirstOrDefault(state => state.Value.Name == name);
            var state = data.Value;
            if (state.HalfBody.IfNotNull(out var halfBody))
            {
                halfBody.transform.SetParent(_halfBodyParents[position], false);
            }
            else
            {
                state.Name = string.Empty;                
            }

            _currentHalfBodies[data.Key] = to;
            _currentHalfBodies[position] = state;
        }
        public void SetEmotion(string name, HalfBodyEmotion emotion)
        {
            var state = _currentHalfBodies.Where(state => state.Value.Name == name)
                                          .Select(x => x.Value)
                                          .First();

            state.HalfBody?.SetEmotion(emotion);
        }
        public void StartTalk(string name)
        {
            var state = _currentHalfBodies.Where(state => state.Value.Name == name)
                                          .Select(x => x.Value)
                                          .First();

            state.HalfBody?.StartTalk();
        }
        public void StopTalk(string name)
        {
            var state = _currentHalfBodies.Where(state => state.Value.Name == name)
                                          .Select(x => x.Value)
                                          .First();

            state.HalfBody?.StopTalk();
        }


        public async UniTask ShowHalfBody(HalfBodyPosition position, string name, HalfBodyEmotion emotion, float duration)
        {
            var generatedHalfBody = await GameManager.ResourceCache.Generate<HalfBodyBase>($"Assets_Resources/_Folder/Prefabs/UI/PlayScene/HalfBody/{name}_{emotion}", _halfBodyParents[position]);
            generatedHalfBody.gameObject.SetActive(false);
            _currentHalfBodies[position] = new(name, generatedHalfBody);
            
            
            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // ShowHalfBody 호출 전, ActiveHalfBody 존재
            // 사이 메서드 X!
            var activeName = ActivateHalfBody(position); 
            var halfBody = _currentHalfBodies[position].HalfBody;

            halfBody.gameObject.SetActive(true);
            halfBody.Show(duration);

            _sequence.AppendInterval(duration)
                     .OnKill(() =>
                     {
                        HideHalfBody(activeName);
                    });

            await _sequence.AsyncWaitForCompletion();
        }
        public void HideHalfBody(string name)
        {
            if (_currentHalfBodies.FirstOrDefault(state => state.Value.Name == name).Value.HalfBody.IfNotNull(out var halfBody))
            {
                halfBody.gameObject.SetActive(false);
            }
        }
        public async void Hide()
        {
            _sequence = DOTween.Sequence();

            void OnKill()
            {
                // 현재 UI를 바로 꺼버리면 HUD 슬라이드 애니메이션이 같이 끊김, 한프레임 뒤에 꺼지도록 함.
                DOVirtual.DelayedCall(Time.unscaledDeltaTime, () =>
                {
                    _canvasGroup.blocksRaycasts = false;
                    _canvasGroup.alpha = 0f;
                        
                    gameObject.SetActive(false);
                });
            }

            
            if (_dimImage.activeSelf)
            {
                float dimImageDuration = 1f;

                _sequence.Append(_canvasGroup.DOFade(0f, dimImageDuration))
                         .OnKill(OnKill);
            }
            else
            {
                _sequence.Append(_canvasGroup.DOFade(0f, Consts.Script._duration))
                         .OnKill(OnKill);
            }

            await _sequence.AsyncWaitForCompletion();
        }
    }
}
