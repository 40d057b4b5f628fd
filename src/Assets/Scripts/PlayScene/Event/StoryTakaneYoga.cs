/*
 * Runs a Takane heroine event that can be set once Data.IsEntry is true for Takane. Activate goes
 * ahead only in the morning on the shrine map. It highlights the shrine spot and installs an
 * event-spot action that shows four lines, sets a follow-up highlight, loads the gallery scene and
 * then awaits Play. Deactivate installs an action with the same lines and scene load but without
 * the follow-up highlight. Play clears highlights, shakes the camera, shows sentences, queues a
 * SceneChangeEvent and shows the Libra dialogue after it completes; a delayed callback guarded by
 * IsStoryEvent moves things to the living room and settles gallery completion. Complete puts
 * Takane at the living-room idle spot before the base completion runs.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// The IHeroineEvent members below are fixed values, except EventSector, which reads the live
    /// sector from GameCache on each access.
    /// </summary>
    public class StoryTakaneYoga : MonoBehaviourEventBase, IHeroineEvent
    {
        [SerializeField] public Transform _yogaTakaneParent;
        /// <summary>
        /// A prefab: Init instantiates it once under _yogaTakaneParent, keeps the copy in
        /// _yogaTakaneInstance and leaves it inactive.
        /// </summary>
        [SerializeField] public GameObject _yogaTakane;
        [Space]
        [SerializeField] public GameObject _eventLivingRoom;
        
        [Space]
        [SerializeField] public AudioClip _bgm;

        public const int NeedFavor = 30;
        public GameObject _yogaTakaneInstance;

        /// <summary>
        /// The name is recomputed on every read as prefix + heroine id + suffix, then passed
        /// through ToText. It is written to GameCache.GalleryID before each gallery load.
        /// </summary>
        public override string GalleryName => (TextTerms.CommonTerms.GalleryFavorPrefix + HeroineID + TextTerms.CommonTerms.GalleryFavorSubfix).ToText();
        public override bool CanSet => Data.IsEntry(HeroineID);
        public CharacterID HeroineID => CharacterID.Takane;
        public EventID PrevEvent => EventID.StoryTakane2;
        public CharacterID EventCharacter => CharacterID.Takane;
        public SpotID EventSpot => SpotID.Shrine;
        public int EventSector => GameCache.Instance.SectorID;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            
            _waitCompleteButton.GetComponent<Button>().onClick.AddListener(() => isComplete = true);
            
            _eventLivingRoom.SetActive(false);
            // One instance per Init call; Play does not show it.
            _yogaTakaneInstance = Instantiate(_yogaTakane, _yogaTakaneParent);
            _yogaTakaneInstance.SetActive(false);
            
        }

        public override bool Activate()
        {
            if (!base.Activate()) return false;
            
            // 活性化
            if (GameCache.Instance.TimeID != TimeID.Morning) return false;
            if (GameCache.Instance.MapID != MapID.Shrine) return false;

            HighlightController.AddHighlight_Spot(SpotID.Shrine);
            Highlight_EventSpot highlight_Event = new Highlight_EventSpot();
            highlight_Event._action = () =>
            {
                // No completion callback is given here, so the follow-up highlight and the
                // scheduled load below are set up right after MessagesShow is called, not when the
                // messages end.
                Message.MessagesShow(isGallery: false, new[] {
                    "Obmelia-5473".ToTerm(CharacterID.Takane),
                    "Obmelia-5474".ToTerm(CharacterID.Takane),
                    "Obmelia-5475".ToTerm(),
                    "Obmelia-5476".ToTerm(CharacterID.Takane),
                });

                // If AnyCondition holds for the previous and completed events, the event sector is
                // highlighted. Otherwise the shrine spot highlight is added again.
                if (Data.AnyCondition(_prevEvent, _completeEvents))
                {
                    HighlightController.AddHighlight_EventSector(_eventData.sector);
                }
                else
                {
                    HighlightController.AddHighlight_Spot(SpotID.Shrine);
                }
                
                this.Delay(5, async () =>
                {
                    GameCache.Instance.GalleryID = GalleryName;
                    // LoadScene is not awaited. Instead, the two Update yields and the FadeEnded
                    // wait make Play start only after the fade finishes.
                    ScreenTransition.Instance.LoadScene(SceneID.Gallery);
            
                    await UniTask.Yield(PlayerLoopTiming.Update);
                    await UniTask.Yield(PlayerLoopTiming.Update);
                    await UniTask.WaitUntil(() => ScreenTransition.Instance.FadeEnded);
                    
                    await Play(isGallery: false);
                });
            };
            HighlightController.AddHighlight(highlight_Event);
            
            return true;
        }

        public override bool Deactivate()
        {
            HighlightController.RemoveHighlight_Spot(SpotID.Shrine);
            Highlight_EventSpot highlight_Event = new Highlight_EventSpot();
            highlight_Event._action = () =>
            {
                Message.MessagesShow(isGallery: false, new[] {
                    "Obmelia-5473".ToTerm(CharacterID.Takane),
                    "Obmelia-5474".ToTerm(CharacterID.Takane),
                    "Obmelia-5475".ToTerm(),
                    "Obmelia-5476".ToTerm(CharacterID.Takane),
                });
                
                // Same sequence as the Activate action, but scheduled with 1 instead of 5, and
                // with no follow-up highlight.
                this.Delay(1, async () =>
                {
                    GameCache.Instance.GalleryID = GalleryName;
                    ScreenTransition.Instance.LoadScene(SceneID.Gallery);
            
                    await UniTask.Yield(PlayerLoopTiming.Update);
                    await UniTask.Yield(PlayerLoopTiming.Update);
                    await UniTask.WaitUntil(() => ScreenTransition.Instance.FadeEnded);
                    
                    await Play(isGallery: false);
                });
            };
            HighlightController.AddHighlight(highlight_Event);
            
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            // Once the wait-complete button from Init has set isComplete, Play does nothing.
            if (isComplete) return;

            SceneChangeEvent sceneChangeEvent = new SceneChangeEvent();
            
            // 表示ポイント初期化(表示コントローラ側の処理はタカネだけで完結しないので)
            HighlightController.RemoveHighlight_Spot(SpotID.Shrine);
            // The sector highlight has to be removed too, because the Activate action may have
            // added it instead of the shrine spot.
            HighlightController.RemoveHighlight_EventSector(_eventData.sector);
            HighlightController.RemoveHighlight_EventSpot();
            
            // エリア離脱
            ProCamera2DShake.Instance.Shake("Event");
            await UniTask.Delay(5);
            // The four keys are the user name with -32 through -35 appended. They are shown with
            // isGallery false whatever the argument.
            DamySentenceShow(false, new[] { 
                              GameCache.Instance.UserName + "-32",
                              GameCache.Instance.UserName + "-33",
                              GameCache.Instance.UserName + "-34",
                              GameCache.Instance.UserName + "-35",
            });
            AudioController.Play(AudioGroup, 16, 1.0f, 0);
            await UniTask.Delay(5);
            
            // エリア移動
            this.Delay(30, async () =>
            {
                // Clearing IsStoryEvent before the first await keeps a repeated run from reloading
                // scenes.
                if (GameCache.Instance.IsStoryEvent)
                {
                    GameCache.Instance.IsStoryEvent = false;
                    ProCamera2D.Instance.enabled = false;
                    
                    GameCache.Instance.GalleryID = GalleryName;
            
                    await ScreenTransition.Instance.LoadScene_Gallery();

                    await UniTask.Delay(100);

                    AudioController.StopBGM();
                    AudioController.StopThemeBGM();

                    await UniTask.Delay(100);

                    ScreenTransition.Instance.UnLoadScene_Event();

                    // The living-room load with its fade-in and the camera move run at once; the
                    // branch goes on only after both finish.
                    await UniTask.WhenAll(
                        UniTask.Create(async () =>
                        {
                            await ScreenTransition.Instance.LoadScene(SceneID.LivingRoom);
                            ScreenTransition.Instance.FadeIn(2);
                        }),
                        UniTask.Create(async () =>
                        {
                            bool result = await BuildTask<bool>.Event(x =>
                            {
                                // Unlike the map events, no map is passed, and completion is
                                // signalled through the final callback argument.
                                ScreenTransition.Instance.AddEvent(new MoveCameraEvent(null, true, 2, 0, null,
                                    null, null, Ease.OutExpo, () => x.SetResult(true)));
                            });
                        })
                    );

                    await UniTask.Delay(100);
                    
                    // Takane stays at EventGarbage until Complete moves her to LivingRoom_Idle.
                    GameCache.Instance.SetUserSpotID(SpotID.LivingRoom_Idle, Value);
                    GameCache.Instance.TakaneSpotID = SpotID.EventGarbage;
                    
                    await UniTask.WaitUntil(() => DamyShowed);
                    await UniTask.Delay(500);
            
                    await ScreenTransition.Instance.LoadScene(SceneID.LivingRoomEvent);
                    
                    _eventLivingRoom.SetActive(true);
            
                    AudioController.PlayBGM(_bgm, fadeDuration: 2.0f);
                    
                    TextController.FunctionInvoke(0, false, 1);
                    
                    await UniTask.Yield(PlayerLoopTiming.Update);
                    await UniTask.Yield(PlayerLoopTiming.Update);
            
                    await UniTask.WaitUntil(() => ScreenTransition.Instance.FadeEnded);
                    
                    if (isGallery)
                    {
                        GalleryCanvases.Show();

                        // Sampled before the decrement. Example: with RemainCompletable 1 and the
                        // event not yet complete, the count drops to 0, both flags are true, and
                        // the ending prompt is awaited. If the event was already complete, the
                        // count stays 1 and no prompt appears.
                        bool isCompletedGoalNow = GameCache.Instance.RemainCompletable == 1;
                        
                        if (!Data.IsComplete(_eventID)) 
                            GameCache.Instance.RemainCompletable--;
                        
                        bool isCompletedGoal = GameCache.Instance.RemainCompletable <= 0;
                        
                        if(isGallery && isCompletedGoalNow && isCompletedGoal)
                        {
                            await GalleryController.AskJumpToEnding();
                        }
                    }
                    else
                    {
                        // Outside the gallery, text function 2 runs only while some completable
                        // events remain.
                        if (GameCache.Instance.RemainCompletable > 0) 
                            TextController.FunctionInvoke(0, false, 2);
                    }
                }
            });
            
            // テキスト
            ScreenTransition.Instance.AddEvent(sceneChangeEvent);
            // The SceneChangeEvent is queued after the delayed branch is scheduled. Play then
            // waits for its _OnComplete before showing the dialogue.
            bool isWait = await BuildTask<bool>.Event(x => sceneChangeEvent._OnComplete = () => x.SetResult(true));

            "DB".ToTermPrefix(() =>
            {
                // Thirteen lines; one uses the Sculpin colour at scale 1.0 with MonoLarge. Here
                // isGallery is passed through, unlike the calls in Activate and Deactivate.
                Message.MessagesShow(isGallery, new[] {
                    "Obmelia-487".ToTerm(CharacterID.Libra),
                    "Obmelia-488".ToTerm(CharacterID.Libra),
                    "Obmelia-489".ToTerm(CharacterID.Libra),
                    "Obmelia-490".ToTerm(ColorPalette.Sculpin, 1.0f, TextTerms.CommonTerms.MonoLarge),
                    "Obmelia-491".ToTerm(CharacterID.Libra),
                    "Obmelia-492".ToTerm(CharacterID.Libra),
                    "Obmelia-493".ToTerm(CharacterID.Libra),
                    "Obmelia-494".ToTerm(CharacterID.Libra),
                    "Obmelia-495".ToTerm(CharacterID.Libra),
                    "Obmelia-496".ToTerm(CharacterID.Libra),
                    "Obmelia-497".ToTerm(CharacterID.Libra),
                    "Obmelia-498".ToTerm(CharacterID.Libra),
                    "Obmelia-499".ToTerm(CharacterID.Libra),
                });
            });
        }

        public override UniTask<bool> Complete()
        {
            // Must run before base.Complete so that Takane leaves the EventGarbage spot set during
            // Play.
            GameCache.Instance.TakaneSpotID = SpotID.LivingRoom_Idle;

            return base.Complete();
        }
    }
}
