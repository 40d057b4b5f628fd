/*
 * Runs a story event that can be set only when the time count is 21 and the Tutorial_YoshikoFar
 * flag is on. Init hides the shrine event object and the refresh objects, then registers with
 * TimelyDispatcher. Activate highlights the player and farm maps and spots and adds an event-spot
 * action that shows six Takane lines and then starts Play. Deactivate replaces that action with
 * one that calls TextController.Function. Play records gallery data and moves Yoshiko's spot data
 * to the shrine; a delayed callback guarded by IsStoryEvent then reloads scenes, moves the camera
 * to the farm map, sets night and shows the shrine event.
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

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// Implementing ITimelyProcess lets the TimelyDispatcher registration made in Init reach
    /// TimelyProcess.
    /// </summary>
    public class FirstMeetYoshiko : MonoBehaviourEventBase, ITimelyProcess
    {
        /// <summary>
        /// Stays inactive from Init until the story branch of Play enables it after the MapEvent
        /// scene has loaded.
        /// </summary>
        [SerializeField] public GameObject _eventShrine;
        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;

        /// <summary>
        /// Both parts must hold: the count must be exactly 21, so 20 or 22 fails even when the
        /// tutorial flag is set.
        /// </summary>
        public override bool CanSet => GameCache.Instance.TimeCount == 21 && GameCache.Instance.Tutorial_YoshikoFar;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            
            // The wait-complete button only sets isComplete; nothing in this class reads it.
            _waitCompleteButton.GetComponent<Button>().onClick.AddListener(() => isComplete = true);
            
            _eventShrine.SetActive(false);
            
            foreach (var refresh in _timelyRefreshes) refresh.SetActive(false);

            // Registration comes after the refresh objects are hidden, so they start inactive
            // whatever TimelyProcess later decides.
            TimelyDispatcher.RegisterObject(this);
        }

        public override bool Activate()
        {
            // When the base check fails, no highlight is added and false is passed back.
            if (!base.Activate()) return false;
            
            // 活性化
            HighlightController.AddHighlight_Map(MapID.Player);
            HighlightController.AddHighlight_Map(MapID.Farm);
            HighlightController.AddHighlight_Spot(SpotID.Player);
            HighlightController.AddHighlight_Spot(SpotID.Yoshiko_Inori);
            HighlightController.AddHighlight_Spot(SpotID.Farm);
            // The event-spot action is the entry point: after the messages, the second callback
            // given to MessagesShow starts Play(false) with Forget, so nothing awaits it.
            Highlight_EventSpot highlight_Event = new Highlight_EventSpot();
            highlight_Event._action = () =>
            {
                Message.MessagesShow(
                    () => {},
                    () => Play(false).Forget(), 
                    new[] {
                        "Obmelia-2615".ToTerm(CharacterID.Takane), 
                        "Obmelia-2616".ToTerm(CharacterID.Takane), 
                        "Obmelia-2617".ToTerm(CharacterID.Takane), 
                        "Obmelia-2618".ToTerm(CharacterID.Takane), 
                        "Obmelia-2619".ToTerm(CharacterID.Takane), 
                        "Obmelia-2620".ToTerm(CharacterID.Takane), 
                    });
            };
            HighlightController.AddHighlight(highlight_Event);
            
            return true;
        }

        public override bool Deactivate()
        {
            // Maps are removed as one batch of Highlight_Location entries, while spots are removed
            // one call at a time.
            Highlight_Location[] highlight_Maps = {
                new Highlight_Location(MapID.Player),
                new Highlight_Location(MapID.Farm),
            };
            HighlightController.RemoveHighlight_MapRange(highlight_Maps);
            HighlightController.RemoveHighlight_Spot(SpotID.Player);
            HighlightController.RemoveHighlight_Spot(SpotID.Yoshiko_Inori);
            HighlightController.RemoveHighlight_Spot(SpotID.Farm);
            HighlightController.RemoveHighlight_EventSpot();
            // After Activate's highlights are cleared, the new event-spot action only calls
            // TextController.Function, so Play can no longer be started from it.
            Highlight_EventSpot highlight_Event = new Highlight_EventSpot();
            highlight_Event._action = () =>
            {
                TextController.Function(0,false, 3);
            };
            HighlightController.AddHighlight(highlight_Event);
            
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            // Gallery canvases hidden here are shown again only at the end of the story branch,
            // and only in gallery mode.
            if (isGallery) GalleryCanvases.Hide();
            
            await UniTask.Delay(100);

            MapID mapID = MapID.Farm;
            TimeID timeID = TimeID.Night;

            // Gallery time, map and name are written now and written again inside the delayed
            // branch before the gallery scene loads.
            GameCache.Instance.GalleryTimeID = timeID;
            GameCache.Instance.GalleryMapID = mapID;
            GameCache.Instance.GalleryIDs = new List<string> { TextTerms.EventNameID(_eventID) };

            HighlightController.RemoveHighlight_Spot(SpotID.Player);
            HighlightController.RemoveHighlight_Spot(SpotID.Yoshiko_Inori);
            HighlightController.RemoveHighlight_Spot(SpotID.Farm);
            HighlightController.RemoveHighlight_EventSpot();

            // Until the delayed branch runs, the heroine spot and Yoshiko's backup spot point at
            // the shrine.
            GameCache.Instance.HeroineSpotID = SpotID.Shrine;
            GameCache.Instance.CharacterSpotData[CharacterID.Yoshiko] = 
                new CharacterSpotData(BackupCharacterID: CharacterID.Takane, BackupSpotID: SpotID.Shrine);

            // The body does nothing unless IsStoryEvent is set, and it clears the flag before its
            // first await, so a second run skips the whole sequence.
            this.Delay(30, async () =>
            {
                if (GameCache.Instance.IsStoryEvent)
                {
                    GameCache.Instance.IsStoryEvent = false;
                    // The camera component is switched off before any scene changes.
                    ProCamera2D.Instance.enabled = false;
                    
                    GameCache.Instance.GalleryMapID = mapID;
                    GameCache.Instance.GalleryTimeID = timeID;
                    GameCache.Instance.GalleryIDs = new List<string> { TextTerms.EventNameID(_eventID) };
            
                    await ScreenTransition.Instance.LoadScene_Gallery();

                    await UniTask.Delay(100);

                    AudioController.StopBGM();
                    AudioController.StopThemeBGM();

                    await UniTask.Delay(100);
                    
                    // After the event scene is unloaded, two tasks run at once: the map scene load
                    // with its 2-second fade-in, and the camera move to the farm map. WhenAll
                    // waits for both.
                    ScreenTransition.Instance.UnLoadScene_Event();
                    await UniTask.WhenAll(
                        UniTask.Create(async () =>
                        {
                            await ScreenTransition.Instance.LoadScene(SceneID.Map);
                            ScreenTransition.Instance.FadeIn(2);
                        }),
                        UniTask.Create(async () =>
                        {
                            // The awaitable completes when MoveCameraEvent invokes the callback
                            // that sets true; the bool itself is never read.
                            bool result = await BuildTask<bool>.Event(x =>
                            {
                                ScreenTransition.Instance.AddEvent(new MoveCameraEvent(mapID,  true, 0, 0, null, 
                                    null, () => x.SetResult(true), Ease.OutExpo, null));
                            });
                        })
                    );
                    
                    // Once the map is shown, the player, heroine and Yoshiko move to their farm
                    // spots and the time becomes night. This happens before the timely refreshes
                    // load, so they see the new state.
                    GameCache.Instance.SetUserSpotID(SpotID.Player, Value);
                    GameCache.Instance.HeroineSpotID = SpotID.Farm;
                    GameCache.Instance.CharacterSpotData[CharacterID.Yoshiko] = 
                        new CharacterSpotData(BackupCharacterID: CharacterID.Takane, BackupSpotID: SpotID.Farm);
                    GameCache.Instance.TimeID = timeID;
                    
                    ScreenTransition.Instance.LoadScene_TimelyRefreshes();
                    
                    // Each wait on DamyShowed followed by 500 ms separates one loading step from
                    // the next.
                    await UniTask.WaitUntil(() => DamyShowed);
                    await UniTask.Delay(500);
                    
                    await ScreenTransition.Instance.LoadScene(SceneID.MapEvent);
                    
                    // Enabled only after the MapEvent scene load has completed.
                    _eventShrine.SetActive(true);
                    
                    await UniTask.WaitUntil(() => DamyShowed);
                    await UniTask.Delay(500);
            
                    AudioController.PlayBGM(_eventData.bgm, fadeDuration: 2.0f);
                    
                    // Two Update yields let two frames pass before FadeEnded is polled.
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
        }
        
        public void TimelyProcess()
        {
            // Time, user spot and map are read once; only the time decides the branch.
            TimeID timeID = GameCache.Instance.TimeID;
            SpotID userSpotID = GameCache.Instance.UserSpotID;
            MapID mapID = GameCache.Instance.MapID;
            
            switch (timeID)
            {
                // At night, both map highlights are removed and every refresh object is hidden,
                // whatever the spot or map.
                case TimeID.Night:
                    HighlightController.RemoveHighlight_Map(MapID.Player);
                    HighlightController.RemoveHighlight_Map(MapID.Farm);
                    
                    foreach (var refresh in _timelyRefreshes) 
                        refresh.SetActive(false);
                    break;
                
                default:
                    // Outside night, the Yoshiko_Inori spot is highlighted only while the user
                    // stands at SpotID.Player.
                    if (userSpotID == SpotID.Player)
                    {
                        HighlightController.AddHighlight_Spot(SpotID.Yoshiko_Inori);
                    }
                    
                    // If the current map equals what MapID.Name.RemapNew returns for
                    // Yoshiko_Inori, the player and farm map highlights are dropped. On any other
                    // map they are added.
                    if (mapID == MapID.Name.RemapNew(SpotID.Yoshiko_Inori))
                    {
                        HighlightController.RemoveHighlight_Map(MapID.Player);
                        HighlightController.RemoveHighlight_Map(MapID.Farm);
                    }
                    else
                    {
                        HighlightController.AddHighlight_Map(MapID.Player);
                        HighlightController.AddHighlight_Map(MapID.Farm);
                    }
                    
                    HighlightController.AddHighlight_Spot(SpotID.Farm);
                    
                    // Every refresh object receives the same state, taken from SpotID.Farm.Show().
                    foreach (var refresh in _timelyRefreshes) 
                        refresh.SetActive(SpotID.Farm.Show());
                    break;
            }
        }
    }
}
