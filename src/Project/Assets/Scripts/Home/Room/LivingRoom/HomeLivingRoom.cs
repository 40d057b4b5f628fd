/*
 * Runs the living room as a home room. Init sets up spot and shining objects, registers the
 * second-floor move point and its area object for time refreshes, and subscribes to mini-game and
 * time messages. Show and Enter apply the time-dependent look of the fade objects, and Enter also
 * starts a looping random drift of the home's special character. Exit fades those objects out,
 * kills the drift, waits one second and hides the spot and shining objects. CanExit blocks leaving
 * while a mini-game runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class HomeLivingRoom : HomeRoom, ISubscriber, IHaveExitCondition, ITimelyRefresh
    {
        /// <summary>
        /// This map is keyed by SetPointID. SetPoints and GetCharacterSetPoint expose it through
        /// int keys by casting.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space]
        [SerializeField] public List<UnityEngine.Rendering.SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;
        [SerializeField] public List<SkeletonAnimation> _fadeSkeletonAnimations;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        
        [Space]
        [SerializeField] public MovePoint _townMovePoint;
        [SerializeField] public MovePoint _takaneRoomMovePoint;
        [SerializeField] public MovePoint _bathRoomMovePoint;
        [SerializeField] public MovePoint _toiletMovePoint;
        [SerializeField] public MovePoint _kitchenMovePoint;
        [SerializeField] public MovePoint _2ndFloorMovePoint;

        public Sequence _sequence;
        
        /// <summary>
        /// Init adds only the second-floor move point and its ObjectInArea. Time messages and Show
        /// refresh every entry here.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public override string Name => LocalizationManager.Localize("房间_房间名_0000");
        
        /// <summary>
        /// Builds a new dictionary on every read.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);

        /// <summary>
        /// Subscriptions are made last, after the refresh list is filled, because the time handlers
        /// iterate that list.
        /// </summary>
        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            foreach (var spotObject in _spotObjects)
            {
                spotObject.Init();
            }

            for (int i = 0; i < _shiningObjects.Count; i++)
            {
                _shiningObjects[i].Init();
            }
            
            // Each Init call appends again, so running Init twice would refresh these entries
            // twice per message.
            TimelyRefreshes.Add(_2ndFloorMovePoint);
            TimelyRefreshes.Add(_2ndFloorMovePoint.ObjectInArea);
            
            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            // The handler ignores the message payload and reads GameData's current mini-game ID.
            // Only Clean acts, calling CleanTrigger on each sortable object that has a Laundry
            // component.
            var levelUpMiniGameSubject = Subject<MiniGameSubject<MiniGameAsamiClean, GA_MINI_GAME_Clean>.Parameter>.GetSubject(MiniGameLevelUpObserver.MessageName);

            levelUpMiniGameSubject.Subscribe(this, new Action(() => {
                switch (GameData.Instance.CurrentMiniGameID)
                {
                    case MiniGameID.Clean:
                        foreach (var sortableObject in _sortableObjects)
                        {
                            if (sortableObject.TryGetComponent<Laundry>(out var laundry))
                            {
                                laundry.CleanTrigger();
                            }
                        }
                        break;
                }
            }));
            
            // TimeUp and ChangeTime both just refresh every registered entry, and their payloads
            // are not read.
            var timeUpSubject = Subject<Vector2>.GetSubject(TimeObserver.TimeUpMessageName);
            timeUpSubject.Subscribe(this, (durationTime) => {
                foreach (var timelyRefresh in TimelyRefreshes)
                {
                    timelyRefresh.RefreshTimely();
                }
            });
            
            var changeTimeSubject = Subject<(TimeID newTimeID, TimeID oldTimeID)>.GetSubject(TimeObserver.ChangeTimeMessageName);
            changeTimeSubject.Subscribe(this, ((TimeID newTimeID, TimeID oldTimeID) timeData) => {
                foreach (var timelyRefresh in TimelyRefreshes)
                {
                    timelyRefresh.RefreshTimely();
                }
            });
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // An ID with no entry yields null rather than throwing.
            return _setPoints.TryGetValue((SetPointID)setPointID, out var setPoint) ? setPoint : null;
        }

        /// <summary>
        /// While GameData reports a mini-game in progress, this logs an error and returns false.
        /// CannotExitReason supplies the localized reason.
        /// </summary>
        public bool CanExit()
        {
            if (GameData.Instance.IsDoMiniGame)
            {
                Debug.LogError($"Game is in Mini Game Mode: {GameData.Instance.CurrentMiniGameID}");
                return false;
            }

            return true;
        }
        
        public string CannotExitReason()
        {
            return LocalizationManager.Localize("对话_选项_退出_小游戏期间_0001");
        }

        /// <summary>
        /// Sets the look instantly, with alpha 0 or 1. Unlike Enter, it also shows sortable objects
        /// that carry an IShowable component, then refreshes the registered entries, and it does
        /// not touch skeleton colour or start the drift.
        /// </summary>
        public override void Show()
        {
            ExecuteMovePointAction(() =>
            {
                foreach (var spotObject in _spotObjects)
                {
                    spotObject.Show();
                }

                foreach (var shiningObject in _shiningObjects)
                {
                    shiningObject.Show();
                }

                foreach (var fadeSkeletonAnimation in _fadeSkeletonAnimations)
                {
                    // Track 0 loops "peoples" when TimeUtility.IsPeople holds and "empty"
                    // otherwise.
                    fadeSkeletonAnimation.AnimationState.SetAnimation(0,
                        TimeUtility.IsPeople ? "peoples" : "empty", true);
                }

                foreach (var fadeRenderer in _fadeRenderers)
                {
                    fadeRenderer.color = fadeRenderer.color.SetA(TimeUtility.IsPeople ? 1 : 0);
                }

                foreach (var sortableObject in _sortableObjects)
                {
                    if (sortableObject.TryGetComponent<IShowable>(out var showable))
                    {
                        showable.Show();
                    }
                }
                
                foreach (var timelyRefresh in TimelyRefreshes)
                {
                    timelyRefresh.RefreshTimely();
                }
            });
        }

        public override async UniTask<bool> Enter()
        {
            // If the base entry fails, nothing here runs and false is returned.
            bool basicDone = await base.Enter();
            if (!basicDone) return false;

            ExecuteMovePointAction(() => {
                foreach (var spotObject in _spotObjects)
                {
                    spotObject.Show();
                }

                foreach (var shiningObject in _shiningObjects)
                {
                    shiningObject.Show();
                }

                foreach (var fadeSkeletonAnimation in _fadeSkeletonAnimations)
                {
                    fadeSkeletonAnimation.AnimationState.SetAnimation(0,  TimeUtility.IsPeople ? "peoples" : "empty", true);
                    // The skeleton alpha is set directly to 1 or 0, with no fade.
                    fadeSkeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, TimeUtility.IsPeople ? 1 : 0));
                }

                foreach (var fadeRenderer in _fadeRenderers)
                {
                    fadeRenderer.color = fadeRenderer.color.SetA(TimeUtility.IsPeople ? 1 : 0);
                }

                // originalPosition is captured once, so every leg of the drift starts from the
                // same point.
                Vector3 originalPosition = _home.SpecialCharacter.transform.localPosition;
                // Random.Range gives x in 5 to 15 and y in −5 to 0. For example, an offset of (10,
                // −3) ends 10 units along +x and 3 along −y from the start.
                Vector2 moveDirection = new Vector2(Random.Range(5f, 15f), Random.Range(-5f, 0f));
                
                _sequence = DOTween.Sequence();
                
                // Each move lasts 120 seconds. The callback snaps the character back, rolls a new
                // offset and appends another 120-second move. SetLoops(-1) repeats the sequence
                // until Exit kills it.
                _sequence.Append(_home.SpecialCharacter.transform.DOLocalMove(originalPosition.Add(moveDirection), 120));
                _sequence.AppendCallback(() =>
                {
                    _home.SpecialCharacter.transform.localPosition = originalPosition;
                    moveDirection = new Vector2(Random.Range(5f, 15f), Random.Range(-5f, 0f));
                    _sequence.Pause();
                    _sequence.Append(_home.SpecialCharacter.transform.DOLocalMove(originalPosition.Add(moveDirection), 120));
                    _sequence.Play();
                });
                _sequence.SetLoops(-1);
            });

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            bool basicDone = await base.Exit();
            if (!basicDone) return false;
            
            // v is never written, so each tween starts from full alpha and reaches 0 in half a
            // second, whatever the current alpha.
            float v = 1;

            ExecuteMovePointAction(() => {
                foreach (var fadeSkeletonAnimation in _fadeSkeletonAnimations)
                {
                    fadeSkeletonAnimation.AnimationState.SetAnimation(0, "empty", true);
                    
                    DOTween.To(() => v, value => { fadeSkeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, value)); }, 0, 0.5f);
                }

                foreach (var fadeRenderer in _fadeRenderers)
                {
                    DOTween.To(() => v, value => { fadeRenderer.color = fadeRenderer.color.SetA(value); }, 0, 0.5f);
                }
                
                // Stops the drift started by Enter. _sequence is assigned only there.
                _sequence.Kill();
            });
            
            // The one-second wait lets the 0.5-second fades finish before the spot and shining
            // objects are hidden.
            await UniTask.Delay(1000);

            ExecuteMovePointAction(() => {
                foreach (var spotObject in _spotObjects)
                {
                    spotObject.Hide();
                }

                foreach (var shiningObject in _shiningObjects)
                {
                    shiningObject.Hide();
                }
            });
            
            return true;
        }

        public void RefreshTimely()
        {
            // Each tween's getter returns a fresh local 0. When people are present, alpha rises
            // from 0 to 1 over 0.5 seconds. When they are not, the start and target are both 0, so
            // the objects vanish at once.
            ExecuteMovePointAction(() =>
            {
                foreach (var fadeSkeletonAnimation in _fadeSkeletonAnimations)
                {
                    fadeSkeletonAnimation.AnimationState.SetAnimation(0, TimeUtility.IsPeople ? "peoples" : "empty", true);
                    
                    var v = 0f;

                    DOTween.To(() => v, value => { fadeSkeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, value)); }, TimeUtility.IsPeople ? 1 : 0, 0.5f);
                }

                foreach (var fadeRenderer in _fadeRenderers)
                {
                    var v = 0f;

                    DOTween.To(() => v, value => { fadeRenderer.color = fadeRenderer.color.SetA(value); }, TimeUtility.IsPeople ? 1 : 0, 0.5f);
                }
            });
        }
    }
}
