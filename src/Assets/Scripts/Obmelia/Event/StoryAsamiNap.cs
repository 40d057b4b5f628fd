/*
 * Plays a scripted home cutscene in which Asami naps while Takane cooks, as a heroine event that
 * can also be replayed from the gallery. Init hides the event's room objects and builds an
 * inactive clone of the cooking Takane prefab. Activate and Deactivate attach and detach a click
 * handler that moves the view to sector 6 through PlaySceneController. Play first runs guidance
 * commands when replayed from the gallery, then hides the regular characters and rolls random
 * values. It then steps through timed narrations, a switch to Asami's room, a cooking scene in the
 * kitchen and an ending narration, retrying the whole run on failure.
 */
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GalleryScene;
using Obmelia.PlayScene.Command;
using Obmelia.PlayScene.ConfigData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Event;

/// <summary>
/// Asami's heroine event at the home spot with Takane as second character; the constants fix who
/// takes part and which sectors the scene and its click handler use.
/// </summary>
public class StoryAsamiNap : MonoBehaviourEventBase, IHeroineEvent
{
    public const CharacterID EventCharacter1 = CharacterID.Asami;
    public const CharacterID EventCharacter2 = CharacterID.Takane;
    public const SpotID EventSpot = SpotID.Home;
    /// <summary>
    /// Sector 6 is the one the click handler reacts to, the one the gallery guidance points at, and
    /// where the cutscene opens; sector 4 is where the view moves just before the scene changes to
    /// Asami's room.
    /// </summary>
    public const int EventSector1 = 6;
    public const int EventSector2 = 4;
    
    /// <summary>
    /// Parent that receives the clone of _cookingTakane; the template itself is never shown by this
    /// class, only its clone.
    /// </summary>
    [SerializeField] public Transform _cookingTakaneParent;
    [SerializeField] public GameObject _realPan;
    [SerializeField] public GameObject _cookingTakane;
    [SerializeField, Space] public GameObject _eventKitchen;
    [SerializeField, Space] public GameObject _eventSecondFloor;
    [SerializeField, Space] public GameObject _eventAsamiRoom;
    [SerializeField, Space] public AudioClip _bgm;
    [SerializeField] public AudioClip _doorOpenAudioClip;

    /// <summary>
    /// Clone of _cookingTakane made in Init, and remade in Play if it is gone; the kitchen part
    /// shows it and drives its CookingTakane component.
    /// </summary>
    public GameObject _cookingTakaneInstance;
    
    public override string GalleryName
    {
        get => Texts.GalleryAsamiNap;
    }
    public override bool CanSet => true;
    
    public CharacterID HeroineID
    {
        get => EventCharacter1;
    }
    
    /// <summary>
    /// Keeps the event object and every event room hidden, so nothing of the cutscene is visible
    /// until Play turns pieces on.
    /// </summary>
    public override void Init(EventID eventID)
    {
        EventID = eventID;
        
        gameObject.SetActive(false);
        
        _eventKitchen.SetActive(false);
        _eventSecondFloor.SetActive(false);
        _eventAsamiRoom.SetActive(false);
        // The clone starts inactive under _cookingTakaneParent, and its local position, rotation
        // and scale are then copied from the template, so it sits in the same local pose whatever
        // offset the new parent has.
        _cookingTakaneInstance = Instantiate(_cookingTakane, _cookingTakaneParent);
        _cookingTakaneInstance.SetActive(false);

        _cookingTakaneInstance.transform.localPosition = _cookingTakane.transform.localPosition;
        _cookingTakaneInstance.transform.localRotation = _cookingTakane.transform.localRotation;
        _cookingTakaneInstance.transform.localScale = _cookingTakane.transform.localScale;
    }

    /// <summary>
    /// Base activation runs first and its result is returned unchanged; the click handler is
    /// attached afterwards and Deactivate removes the same handler, so activations and
    /// deactivations need to come in pairs or one click reaches the handler more than once.
    /// </summary>
    public override bool Activate()
    {
        var ret = base.Activate();
        Obmelia.PlayScene.HomeController.Instance.OnClickHighlightObject += OnClickHighlightObject;
        return ret;
    }

    public override bool Deactivate()
    {
        Obmelia.PlayScene.HomeController.Instance.OnClickHighlightObject -= OnClickHighlightObject;

        return base.Deactivate();
    }
    
    /// <summary>
    /// Runs the whole cutscene; when isGallery is true it starts with guidance commands and takes
    /// its cancellation token from the gallery, otherwise the token ends with this component's
    /// destruction.
    /// </summary>
    public override async UniTask Play(bool isGallery)
    {
        await base.Play(isGallery);
        // Refreshed on every play so the base class's _camera1 points at the current ProCamera.
        _camera1 = PlaySceneController.ProCamera;

        // Unity compares a destroyed object equal to null, so this rebuilds the clone with the
        // same steps as Init when it no longer exists.
        if (_cookingTakaneInstance == null)
        {
            _cookingTakaneInstance = Instantiate(_cookingTakane, _cookingTakaneParent);
            _cookingTakaneInstance.SetActive(false);

            _cookingTakaneInstance.transform.localPosition = _cookingTakane.transform.localPosition;
            _cookingTakaneInstance.transform.localRotation = _cookingTakane.transform.localRotation;
            _cookingTakaneInstance.transform.localScale = _cookingTakane.transform.localScale;
        }

        var hc = HomeController.Instance;

        if (isGallery)
        {
            hc.SetSpot(SpotID.Home);
        }

        // Every delay below is passed this token, so cancellation can end the run at any pause.
        var cts = isGallery ? GalleryController.Instance.GetGalleryCts() : this.GetCancellationTokenOnDestroy();
        // Counts failed runs for the retry rule in the catch block below.
        var tryCount = 0;
        while (true)
        {
            try
            {
                // Gallery-only guidance shown before the cutscene itself.
                if (isGallery)
                {
                    var needClick = false;
                    var highlightedSectorID = EventSector1;
                    // Three steps run in order before the closing entry: a talk prompt, a step
                    // that reattaches the click handler and shows the character and player
                    // canvases, and a move prompt. The move prompt puts the huge highlight on
                    // every home sector in 0 to 8 except the target; for target 6 that is 0, 1, 2,
                    // 3, 4, 5, 7 and 8, with the balloon on sector 6's current object.
                    await PlayCompulsionCmdList(new []
                    {
                        new CompulsionCmd()
                        {
                            ActionType = CompulsionCmd.CompulsionActionType.Special,
                            EventGalleryIndex = EventGalleryIndex.AsamiNap,
                            HighlightType = CommandDefinition.HighlightType.Small,
                            EventAction = () =>
                            {
                                for (var i = 0; i < CommandDefinition.CommandCanvasCount; i++)
                                {
                                    // A canvas stays on if its index cast to ActionCommandKind
                                    // equals ActionCommands, or if it is index 0; every other
                                    // canvas is turned off.
                                    hc.CommandCanvas[i].SetActive(HomeController.ActionCommandKind.ActionCommands == (HomeController.ActionCommandKind)i || i == 0);

                                    // needClick is false here, so on the index-0 pass every
                                    // CommandBase under canvas 1, inactive ones included, stops
                                    // blinking.
                                    if (!needClick && i == 0)
                                    {
                                        hc.CommandCanvas[1].GetComponentsInChildren<CommandBase>(true).ForEach(c => c.StopBlink());
                                    }
                                }
                            },
                            AnimatorTrigger = "TalkNormal",
                            AnimatorParameter = Heroine.GetTalkAnimatorParameter(CharacterID.Asami)
                        },
                        new CompulsionCmd()
                        {
                            EventAction = () =>
                            {
                                Obmelia.PlayScene.HomeController.Instance.OnClickHighlightObject += OnClickHighlightObject;

                                hc.CharacterCanvas1.gameObject.SetActive(true);
                                hc.PlayerCanvas.SetActive(true);
                            }
                        },
                        new CompulsionCmd()
                        {
                            ActionType = CompulsionCmd.CompulsionActionType.Move,
                            EventGalleryIndex = EventGalleryIndex.AsamiNap,
                            HighlightType = CommandDefinition.HighlightType.Huge,
                            HighlightObjects = Enumerable.Range(0, 9).Where(i => i != highlightedSectorID).Select(i => hc.GetSpotSector(SpotID.Home, i).Current).ToArray(),
                            BalloonText = Texts.ClickHereToSearchEnly,
                            CommandTarget = CommandDefinition.CommandTarget.Object(hc.GetSpotSector(SpotID.Home, highlightedSectorID).Current)
                        },
                        _defaultCloseCharacterUI1WithoutCloseUI
                    }, cts);
                    
                    // Puts the view back on the home spot after the guidance before the cutscene
                    // takes over.
                    hc.SetSpot(SpotID.Home);
                }

                // All five characters, their canvases and both base-class heroines are hidden so
                // the cutscene starts from an empty room.
                hc.Character1.SetActive(false);
                hc.Character2.SetActive(false);
                hc.Character3.SetActive(false);
                hc.Character4.SetActive(false);
                hc.Character5.SetActive(false);

                hc.CharacterCanvas1.gameObject.SetActive(false);
                hc.CharacterCanvas2.SetActive(false);
                hc.CharacterCanvas3.SetActive(false);
                hc.CharacterCanvas4.SetActive(false);
                hc.CharacterCanvas5.SetActive(false);

                Heroine1.SetActive(false);
                Heroine2.SetActive(false);

                // The gallery uses the default VoiceRain, so the rain value repeats from one
                // replay to the next; a normal play picks a random value from 0 to 1.
                var rain = isGallery ? PlayerConfig.Default.VoiceRain : UnityEngine.Random.Range(0f, 1f);
                var calm = UnityEngine.Random.Range(0f, 1f);
                var wind = UnityEngine.Random.Range(0f, 1f);

                // These are declared inside the try block, so each retry rolls new values.
                var slp = UnityEngine.Random.Range(0f, 1f);
                var di = UnityEngine.Random.Range(0f, 1f);
                var cw = UnityEngine.Random.Range(0f, 1f);
                var vw = UnityEngine.Random.Range(0f, 1f);
                var im = UnityEngine.Random.Range(0f, 1f);
                
                T(slp);
                // The fade from black is awaited, so the sector change below happens only after it
                // ends.
                await hc.FadeInFromBlack();

                // playAudio is false, so the move makes no sound of its own during the cutscene.
                hc.SetSector(SpotID.Home, EventSector1, playAudio: false);
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA0, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(di);
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA1, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                T(cw);

                hc.SE1.PlayOneShot(_doorOpenAudioClip);
                await UniTask.Delay(TimeSpan.FromSeconds(7.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA2, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(vw);

                // This shows the HomeController's Heroine1, a separate reference from the
                // base-class Heroine1 hidden above.
                hc.Heroine1.SetActive(true);
                await UniTask.Delay(TimeSpan.FromSeconds(7.5f), cancellationToken: cts);

                await W(hc.Narration(new DialogExpression(Texts.EventSA3, Texts.EventSA3Tags), Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(im);
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);

                await W(hc.Narration(new DialogExpression(Texts.EventSA4, Texts.EventSA4Tags), Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                // The FadeImage is shown and the NightDay video is requested with a 0.8 s delay;
                // the image is hidden only after the 1.8 s pause, so the video call falls between
                // showing and hiding it.
                T(img => img.GetComponent<FadeImage>().Show(), 1.0f);
                F(() => hc.PlayVideo(Obmelia.PlayScene.HomeController.VideoKind.NightDay, false, delay: 0.8f));
                await UniTask.Delay(TimeSpan.FromSeconds(1.8f), cancellationToken: cts);
                T(img => img.GetComponent<FadeImage>().Hide(), 0.0f);
                await UniTask.Delay(TimeSpan.FromSeconds(0.2f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA5, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(cal => hc.Weather.UpdateLightAuto(cal), H(0.0f, 24.0f, 1.0f));
                T(calm);
                C(() =>
                {
                    hc.Gachi(0.0f, Texts.EventSA5_1);
                });
                
                // Returns to sector 6 after the transition.
                F(() => hc.SetSector(SpotID.Home, EventSector1, playAudio: false));
                await UniTask.Delay(TimeSpan.FromSeconds(10.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA6, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA7, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(slp);
                T(im);
                await UniTask.Delay(TimeSpan.FromSeconds(10.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA8, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(di);
                // Moves to sector 7; the 10 s wait that follows covers whatever the 3.0 argument
                // paces.
                F(() => hc.SetSector(SpotID.Home, 7, playAudio: false), 3.0f);
                await UniTask.Delay(TimeSpan.FromSeconds(10.0f), cancellationToken: cts);
            
                // Copies of the current Asami and Takane configs with post-processing on, a 50
                // focal length, a 0.9 depth-of-field ratio and a dark vignette; the with
                // expressions leave hc's own configs unchanged.
                var eventAsamiPlayerConfig = new PlayerConfig(hc.AsamiPlayerConfig with { PostProcessingEnable = true, DOFFocalLength = 50, DOFRatio = 0.9f, Vignette = VignetteIntensity.Dark});
                var eventTakanePlayerConfig = new PlayerConfig(hc.TakanePlayerConfig with { PostProcessingEnable = true, DOFFocalLength = 50, DOFRatio = 0.9f, Vignette = VignetteIntensity.Dark});
                eventAsamiPlayerConfig.Apply(eventAsamiPlayerConfig);
                eventTakanePlayerConfig.Apply(eventTakanePlayerConfig);
                
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);

                // A player name that starts with the given prefix selects the Asami audio source,
                // and any other name selects AsamiMout.
                var aud = hc.Conf.PlayerName.StartsWith("あさみ") ? hc.GetAudio(PlaySceneController.AudioType.Asami) : hc.GetAudio(PlaySceneController.AudioType.AsamiMout);
                var v = aud.volume;
                // The DOTween tween takes the volume from its current value to zero over 5 s, and
                // the 5 s wait below lasts just as long.
                T(DOVirtual.Float(v, 0.0f, 5f, a => aud.volume = a));
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);
                
                F(() => hc.SetSector(SpotID.Home, EventSector2, playAudio: false));

                await W(hc.Narration(Texts.EventSA9, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(wind);
                // Ambient light is cut to zero before the fade-out.
                renderSettings.ambientIntensity = 0.0f;
                await UniTask.Delay(TimeSpan.FromSeconds(3.0f), cancellationToken: cts);
                
                T(hc.Fade.FadeOut);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f), cancellationToken: cts);
                
                // The rooms are swapped only after the 1.5 s wait that follows the fade-out call:
                // Asami's room on, the kitchen, second floor and living room off, with Character1
                // shown.
                hc.Character1.SetActive(true);
                _eventKitchen.SetActive(false);
                _eventSecondFloor.SetActive(false);
                _eventAsamiRoom.SetActive(true);
                Obmelia.PlayScene.HomeController.Instance._eventLivingRoom.SetActive(false);

                // The game UI is made fully transparent for the bedroom part and set back to 1
                // once the scene reaches the kitchen.
                PlaySceneController.Instance.GameUI.GetComponent<CanvasGroup>().alpha = 0.0f;
                
                T(hc.Fade.FadeIn);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f), cancellationToken: cts);
                
                // _bgm plays on a loop until the StopDMW call after EventSA10.
                PlaySceneController.Instance.PlayDMW(_bgm, isLoop: true);
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA10, Heroine2, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);
                
                PlaySceneController.Instance.StopDMW();
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSA11, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(7.5f), cancellationToken: cts);
                
                T(hc.Fade.FadeOut);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f), cancellationToken: cts);
                
                // Second room swap, again after the fade-out wait: only the kitchen stays on.
                _eventKitchen.SetActive(true);
                _eventSecondFloor.SetActive(false);
                _eventAsamiRoom.SetActive(false);
                Obmelia.PlayScene.HomeController.Instance._eventLivingRoom.SetActive(false);
                
                // Both event configs are applied with the 2D zoom-to-fit and post-processing off,
                // zoom level 7.4 and fixed voice values in place of the random ones.
                eventAsamiPlayerConfig.Apply(eventAsamiPlayerConfig with { ProCamera2DZoomToFitEnabled = false, PostProcessingEnable = false, ZoomLevel = 7.4f, VoiceRain = 1.0f, VoiceLight = 0.0f, VoiceCalm = 1.0f, VoiceWind = 0.0f });
                eventTakanePlayerConfig.Apply(eventTakanePlayerConfig with { ProCamera2DZoomToFitEnabled = false, PostProcessingEnable = false, ZoomLevel = 7.4f, VoiceRain = 1.0f, VoiceLight = 0.0f, VoiceCalm = 1.0f, VoiceWind = 0.0f });
                _camera2.transform.parent.localPosition = new Vector3(69.69f, 12.45f, 0);
                // Unlike the other sector changes this one leaves out playAudio: false, so the
                // call's default applies.
                hc.SetSector(SpotID.Home, 1);
                hc.Character4.SetActive(false);
                hc.Character5.SetActive(false);

                PlaySceneController.Instance.GameUI.GetComponent<CanvasGroup>().alpha = 1.0f;
                await UniTask.Delay(TimeSpan.FromSeconds(1.7f), cancellationToken: cts);

                // The pan and the cooking clone appear together and are hidden together after the
                // last cooking step; cook is read once here and reused for each step.
                _realPan.SetActive(true);
                _cookingTakaneInstance.SetActive(true);
                var cook = _cookingTakaneInstance.GetComponent<CookingTakane>();

                T(nt => hc.RainPitch = nt, H(1.0f, 0.5f, 1.0f));
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);
                T(nt => hc.RainPitch = nt, H(0.2f, 0.0f, 2.0f));
                await W(hc.Narration(new DialogExpression(Texts.EventSA12, Texts.EventSA12Tags), Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);
                // First cooking step: the slash animation played 5 times at 9 frames per second;
                // the three Punch steps that follow use the defaults.
                cook.Play(SEType.Slash, playCount: 5, frameRate: 9);
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);
                
                await W(hc.Narration(Texts.EventSA13, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);
                // The same clip from AudioClips1 plays again with the final fry step.
                hc.SE1.PlayOneShot(HomeController.AudioClips1[137]);
                await UniTask.Delay(TimeSpan.FromSeconds(0.7f), cancellationToken: cts);
                cook.Play(SEType.Punch);
                await UniTask.Delay(TimeSpan.FromSeconds(2.5f), cancellationToken: cts);
                
                await W(hc.Narration(Texts.EventSA14, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(4.5f), cancellationToken: cts);
                cook.Play(SEType.Punch);
                await UniTask.Delay(TimeSpan.FromSeconds(2.5f), cancellationToken: cts);
                
                await W(hc.Narration(Texts.EventSA15, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(4.5f), cancellationToken: cts);
                cook.Play(SEType.Punch);
                await UniTask.Delay(TimeSpan.FromSeconds(2.5f), cancellationToken: cts);
                
                await W(hc.Narration(Texts.EventSA16, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(4.5f), cancellationToken: cts);
                cook.Play(SEType.Fry2, playCount: 2, frameRate: 10);
                hc.SE1.PlayOneShot(HomeController.AudioClips1[137]);
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);

                _realPan.SetActive(false);
                _cookingTakaneInstance.SetActive(false);
                T(nt => hc.RainPitch = nt, H(1.0f, 0.0f, 1.0f));
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);
                await W(hc.Narration(Texts.EventSA17, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(6.0f), cancellationToken: cts);
                
                await W(hc.Narration(new DialogExpression(Texts.EventSA18, Texts.EventSA18Tags), Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);

                // Clears the first heroine slot before the ending narration.
                hc.SetHeroine1(CharacterID.None);
                // The ending config copies Takane's config with zoom 120, eyes open, the default
                // image intensity, fog drawn, a centred calm setting and no vignette.
                var endingConfig = Obmelia.PlayScene.HomeController.Instance.TakanePlayerConfig with
                {
                    ZoomLevel = 120f,
                    EyesClosed = 0.0f,
                    ImgIntensity = PlayerConfig.Default.ImgIntensity,
                    DrawFog = true,
                    FogDistance = new ClampedFloat(0.0f, -50, 50),
                    Light = LightColor.Current,
                    Calm = HorizontalAlignment.Center,
                    Vignette = VignetteIntensity.Off
                };
                await UniTask.Delay(TimeSpan.FromSeconds(3.0f), cancellationToken: cts);
                
                // The ending narration is the last step, and break ends the retry loop after a
                // full run.
                await W(hc.HorimiyaNarration(Texts.EventSE1, renderSettings, endingConfig));

                break;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown at once with no retry, so leaving the gallery or
                // destroying the object stops the scene.
                throw;
            }
            catch (Exception ex)
            {
                // Failures with tryCount 0, 1 and 2 are logged and retried, and the fourth failure
                // (tryCount 3) is rethrown, so the sequence runs at most four times. Each retry
                // starts again from the top, gallery guidance included.
                if (tryCount >= 3)
                {
                    throw;
                }

                Debug.LogWarning(ex);
            }
            
            ++tryCount;
        }
    }

    /// <summary>
    /// Adds nothing to the base completion.
    /// </summary>
    public override UniTask<bool> Complete()
    {
        return base.Complete();
    }
    
    /// <summary>
    /// Click handler attached in Activate and during gallery guidance; it reacts only to objects
    /// whose sector is 6.
    /// </summary>
    private void OnClickHighlightObject(IHighlightable highlightable)
    {
        // The as cast gives null for highlightables that are not Components, and GetSectorID
        // receives that null as it is.
        var sectorID = HomeController.Instance.GetSectorID(highlightable as Component);
        if (sectorID == EventSector1) 
        {
            // The state update moves to sector 6; the callback is synchronous, so it returns an
            // already completed task.
            PlaySceneController.Instance.UpdateState(this, hc =>
            {
                hc.SetSector(SpotID.Home, EventSector1);

                return UniTask.CompletedTask;
            });
        }
    }
}
