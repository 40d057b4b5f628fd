/*
 * Runs a story event that can be set only at time count 22, and only once FirstMeetYoshiko and
 * TakaneShowField are complete. Activate highlights the player, canal and Yoshiko maps and two
 * spots, and adds an event-spot action that shows six Takane lines and then starts Play.
 * Deactivate clears those highlights and installs an action that only calls
 * TextController.Function. Play stores gallery data, points Yoshiko's spot data at the canal and
 * schedules a delayed story branch that loads the map, places Yoshiko, sets evening and shows the
 * new form of the field object; 500 ms later it runs the field's TimeSkip. Complete yields one
 * frame and returns true without calling the base.
 */
using System;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Obmelia.PlayScene.Mission.Deliver;

namespace Obmelia.PlayScene.Event
{
    public class YoshikoGiveRing : MonoBehaviourEventBase
    {
        /// <summary>
        /// Needs children named &lt;old&gt; and &lt;new&gt; and a TimeSkip component. Play hides
        /// &lt;old&gt; by scale, shows &lt;new&gt;, renames the object and activates it.
        /// </summary>
        [SerializeField] public GameObject _eventField;
        /// <summary>
        /// Moved 26 units along negative x in the story branch before ActorManager.Yoshiko is
        /// placed.
        /// </summary>
        [SerializeField] public GameObject _yoshiko;

        /// <summary>
        /// All three must hold; at any count other than 22 the event cannot be set, whatever events
        /// are complete.
        /// </summary>
        public override bool CanSet => GameCache.Instance.TimeCount == 22 && Data.IsComplete(EventID.FirstMeetYoshiko) && Data.IsComplete(EventID.TakaneShowField);

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            
            _waitCompleteButton.GetComponent<Button>().onClick.AddListener(() => isComplete = true);
            
            _eventField.SetActive(false);
        }

        public override bool Activate()
        {
            if (!base.Activate()) return false;
            
            // 活性化
            HighlightController.AddHighlight_Map(MapID.Player);
            HighlightController.AddHighlight_Map(MapID.Canal);
            HighlightController.AddHighlight_Map(MapID.Yoshiko);
            HighlightController.AddHighlight_Spot(SpotID.Player);
            HighlightController.AddHighlight_Spot(SpotID.Yoshiko_Idle);
            // The action shows six lines, and the second callback starts Play(false) with Forget.
            Highlight_EventSpot highlight_Event = new Highlight_EventSpot();
            highlight_Event._action = () =>
            {
                Message.MessagesShow(
                    () => {},
                    () => Play(false).Forget(), 
                    new[] {
                        "Obmelia-2781".ToTerm(CharacterID.Takane), 
                        "Obmelia-2782".ToTerm(CharacterID.Takane), 
                        "Obmelia-2783".ToTerm(CharacterID.Takane), 
                        "Obmelia-2784".ToTerm(CharacterID.Takane), 
                        "Obmelia-2785".ToTerm(CharacterID.Takane), 
                        "Obmelia-2786".ToTerm(CharacterID.Takane), 
                    });
            };
            HighlightController.AddHighlight(highlight_Event);
            
            return true;
        }

        public override bool Deactivate()
        {
            // Each map and spot highlight is removed one call at a time before the fallback action
            // is installed.
            HighlightController.RemoveHighlight_Map(MapID.Yoshiko);
            HighlightController.RemoveHighlight_Map(MapID.Farm);
            HighlightController.RemoveHighlight_Map(MapID.Canal);
            HighlightController.RemoveHighlight_Spot(SpotID.Player);
            HighlightController.RemoveHighlight_Spot(SpotID.Yoshiko_Idle);
            HighlightController.RemoveHighlight_EventSpot();
            Highlight_EventSpot highlight_Event = new Highlight_EventSpot();
            highlight_Event._action = () =>
            {
                // The fallback action only calls TextController.Function and never reaches Play.
                TextController.Function(0,false, 4);
            };
            HighlightController.AddHighlight(highlight_Event);
            
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            if (isGallery) GalleryCanvases.Hide();
            
            await UniTask.Delay(100);

            // Fixed to the Yoshiko map in the evening; both are stored as gallery data and reused
            // inside the branch.
            MapID mapID = MapID.Yoshiko;
            TimeID timeID = TimeID.Evening;

            GameCache.Instance.GalleryTimeID = timeID;
            GameCache.Instance.GalleryMapID = mapID;
            GameCache.Instance.GalleryIDs = new List<string> { TextTerms.EventNameID(_eventID) };

            HighlightController.RemoveHighlight_Spot(SpotID.Player);
            HighlightController.RemoveHighlight_Spot(SpotID.Yoshiko_Idle);
            HighlightController.RemoveHighlight_EventSpot();

            // Until the delayed branch runs, Yoshiko's backup spot is the canal; the branch later
            // moves it to Yoshiko_Idle.
            GameCache.Instance.CharacterSpotData[CharacterID.Yoshiko] = 
                new CharacterSpotData(BackupCharacterID: CharacterID.Takane, BackupSpotID: SpotID.Canal);

            // The body does nothing unless IsStoryEvent is set, and it clears the flag before its
            // first await.
            this.Delay(20, async () =>
            {
                if (GameCache.Instance.IsStoryEvent)
                {
                    GameCache.Instance.IsStoryEvent = false;
                    ProCamera2D.Instance.enabled = false;
                    
                    GameCache.Instance.GalleryMapID = mapID;
                    GameCache.Instance.GalleryTimeID = timeID;
                    GameCache.Instance.GalleryIDs = new List<string> { TextTerms.EventNameID(_eventID) };
            
                    await ScreenTransition.Instance.LoadScene_Gallery();

                    await UniTask.Delay(100);

                    AudioController.StopBGM();
                    AudioController.StopThemeBGM();

                    await UniTask.Delay(100);
                    
                    ScreenTransition.Instance.UnLoadScene_Event();
                    // page1 loads the map and starts a 2-second fade-in, while page2 waits for the
                    // camera move to the Yoshiko map. WhenAll waits for both before the 1000 ms
                    // pause.
                    UniTask page1 = UniTask.Create(async () =>
                    {
                        await ScreenTransition.Instance.LoadScene(SceneID.Map);
                        ScreenTransition.Instance.FadeIn(2);
                    });
                    UniTask page2 = UniTask.Create(async () =>
                    {
                        bool result = await BuildTask<bool>.Event(x =>
                        {
                            ScreenTransition.Instance.AddEvent(new MoveCameraEvent(mapID,  true, 0, 0, null, 
                                null,  () => x.SetResult(true), Ease.OutExpo, null));
                        });
                    });
                    await UniTask.WhenAll(page1, page2);

                    await UniTask.Delay(1000);

                    // The offset is subtracted from the current position, so each run shifts the
                    // object another 26 units.
                    _yoshiko.transform.position -= Vector3.right * 26;
                    
                    // The spot is set before the actor is activated. After 100 ms, Transit
                    // receives a camera transition to Yoshiko_Idle.
                    ActorManager.Yoshiko.SpotID = SpotID.Yoshiko_Idle;
                    ActorManager.Yoshiko.gameObject.SetActive(true);
                    await UniTask.Delay(100);
                    ActorManager.Yoshiko.Transit(new TransitionCameraEvent(SpotID.Yoshiko_Idle));
                    
                    // The player, heroine and Yoshiko spots and the evening time are written
                    // before the timely refreshes load.
                    GameCache.Instance.SetUserSpotID(SpotID.Player, Value);
                    GameCache.Instance.HeroineSpotID = SpotID.Yoshiko_Idle;
                    GameCache.Instance.CharacterSpotData[CharacterID.Yoshiko] = 
                        new CharacterSpotData(BackupCharacterID: CharacterID.Takane, BackupSpotID: SpotID.Yoshiko_Idle);
                    GameCache.Instance.TimeID = timeID;
                    
                    ScreenTransition.Instance.LoadScene_TimelyRefreshes();
                    
                    await UniTask.WaitUntil(() => DamyShowed);
                    await UniTask.Delay(500);
                    
                    await ScreenTransition.Instance.LoadScene(SceneID.MapEvent);

                    // Hair switches to the Night variant after the MapEvent scene loads.
                    ForaterController.SwitchHair(Hair.Night);

                    await UniTask.Delay(1000);

                    // Transform.Find returns null for a missing child, so both children must exist
                    // or the scale lines below throw.
                    var old = _eventField.transform.Find("<old>");
                    var _new = _eventField.transform.Find("<new>");
                    old.transform.localScale = Vector3.zero;
                    _new.transform.localScale = Vector3.one;
                    // Renamed and activated only after the scales are set, so only the <new> child
                    // is visible when it appears.
                    _eventField.name = "_New";
                    _eventField.SetActive(true);
                    
                    await UniTask.WaitUntil(() => DamyShowed);
                    await UniTask.Delay(500);
            
                    AudioController.PlayBGM(_eventData.bgm, fadeDuration: 2.0f);
                    
                    await UniTask.Yield(PlayerLoopTiming.Update);
                    await UniTask.Yield(PlayerLoopTiming.Update);
            
                    await UniTask.WaitUntil(() => ScreenTransition.Instance.FadeEnded);
                    
                    if (isGallery)
                    {
                        GalleryCanvases.Show();
                    }
                    
                    await UniTask.WaitUntil(() => DamyShowed);
                    await UniTask.Delay(500);
                }
            });
            
            // Play does not await the scheduled callback. After 500 ms it runs TimeSkip on
            // _eventField, so that component must be present.
            await UniTask.Delay(500);
            _eventField.GetComponent<TimeSkip>().ExecuteEvent();
        }

        public override async UniTask<bool> Complete()
        {
            // One yield, then true, with no base.Complete call and no change to spot data.
            await UniTask.Yield();

            return true;
        }
    }
}
