/*
 * Plays a night home cutscene in which Asami searches for the player, as a heroine event that
 * follows the nap event and can be replayed from the gallery. Init hides the player's event room
 * and creates an inactive clone of the searching-Asami prefab. Activate and Deactivate attach and
 * detach a click handler for sector 7. Play runs optional gallery guidance and rolls random
 * values, then steps through timed narrations. During one long wait it installs a second click
 * handler that changes fog, music and volume. It then cuts to the player's room with eye-blink
 * effects and ends on a 2D event background, retrying the whole run on failure.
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
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event;

public class StoryAsamiSearch : MonoBehaviourEventBase, IHeroineEvent
{
    public const CharacterID EventCharacter = CharacterID.Asami;
    public const SpotID EventSpot = SpotID.Home;
    /// <summary>
    /// Sector the click handler reacts to; the gallery guidance in Play targets sector 6 instead.
    /// </summary>
    public const int EventSector = 7;
    public const int NeedFavor = 10;
    
    [SerializeField] public Transform _searchingAsamiParent;
    [SerializeField] public GameObject _searchingAsami;
    [SerializeField, Space] public GameObject _eventPlayerRoom;
    [SerializeField] public GameObject _player;
    
    [SerializeField] public GameObject _asami;
    [SerializeField] public Transform _asamiSearch1;
    [SerializeField] public Transform _asamiSearch2;
    [SerializeField] public Transform _entrance;
    [SerializeField] public Transform _stand;
    
    [SerializeField, Space] public AudioClip _bgm;

    /// <summary>
    /// Clone of _searchingAsami made in Init and remade in Play if gone; the player's room part
    /// turns it on and sets its CircleNoiseSurround strength.
    /// </summary>
    public GameObject _searchingAsamiInstance;
    
    public override string GalleryName
    {
        get => Texts.GalleryAsamiSearch;
    }
    public override bool CanSet => true;
    
    public CharacterID HeroineID
    {
        get => EventCharacter;
    }

    /// <summary>
    /// Names the nap event as the one that comes before this one.
    /// </summary>
    public EventID PrevEvent => EventID.EventAsamiNap;

    public override void Init(EventID eventID)
    {
        EventID = eventID;
        
        gameObject.SetActive(false);
        
        _eventPlayerRoom.SetActive(false);
        // The clone starts inactive, and its local pose is copied from the template so parent
        // offsets do not move it.
        _searchingAsamiInstance = Instantiate(_searchingAsami, _searchingAsamiParent);
        _searchingAsamiInstance.SetActive(false);

        _searchingAsamiInstance.transform.localPosition = _searchingAsami.transform.localPosition;
        _searchingAsamiInstance.transform.localRotation = _searchingAsami.transform.localRotation;
        _searchingAsamiInstance.transform.localScale = _searchingAsami.transform.localScale;
    }

    /// <summary>
    /// Base activation runs first; the handler added here is removed by Deactivate before base
    /// deactivation.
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
    /// Runs the cutscene; in the gallery it first shows guidance and uses the gallery's token,
    /// otherwise the token ends with this component's destruction.
    /// </summary>
    public override async UniTask Play(bool isGallery)
    {
        await base.Play(isGallery);
        _camera1 = PlaySceneController.ProCamera;

        // Unity treats a destroyed clone as null, so this rebuilds it the same way Init does.
        if (_searchingAsamiInstance == null)
        {
            _searchingAsamiInstance = Instantiate(_searchingAsami, _searchingAsamiParent);
            _searchingAsamiInstance.SetActive(false);

            _searchingAsamiInstance.transform.localPosition = _searchingAsami.transform.localPosition;
            _searchingAsamiInstance.transform.localRotation = _searchingAsami.transform.localRotation;
            _searchingAsamiInstance.transform.localScale = _searchingAsami.transform.localScale;
        }
        
        var hc = HomeController.Instance;

        if (isGallery)
        {
            hc.SetSpot(SpotID.Home);
        }

        // Every delay below is passed this token, so cancellation can end the run at any pause;
        // the two sprite loads near the end are not passed it.
        var cts = isGallery ? GalleryController.Instance.GetGalleryCts() : this.GetCancellationTokenOnDestroy();
        var tryCount = 0;
        while (true)
        {
            try
            {
                if (isGallery)
                {
                    var needClick = false;
                    var highlightedSectorID = 6;
                    // The move prompt puts the huge highlight on home sectors 0 to 8 except 6,
                    // which gives eight sectors, and points the balloon at sector 6.
                    await PlayCompulsionCmdList(new []
                    {
                        new CompulsionCmd()
                        {
                            ActionType = CompulsionCmd.CompulsionActionType.Special,
                            EventGalleryIndex = EventGalleryIndex.AsamiSearch,
                            HighlightType = CommandDefinition.HighlightType.Small,
                            EventAction = () =>
                            {
                                for (var i = 0; i < CommandDefinition.CommandCanvasCount; i++)
                                {
                                    // A canvas stays on if its index cast to ActionCommandKind
                                    // equals ActionCommands, or if it is index 0.
                                    hc.CommandCanvas[i].SetActive(HomeController.ActionCommandKind.ActionCommands == (HomeController.ActionCommandKind)i || i == 0);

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
                            EventGalleryIndex = EventGalleryIndex.AsamiSearch,
                            HighlightType = CommandDefinition.HighlightType.Huge,
                            HighlightObjects = Enumerable.Range(0, 9).Where(i => i != highlightedSectorID).Select(i => hc.GetSpotSector(SpotID.Home, i).Current).ToArray(),
                            BalloonText = Texts.ClickHereToSearchEnly,
                            CommandTarget = CommandDefinition.CommandTarget.Object(hc.GetSpotSector(SpotID.Home, highlightedSectorID).Current)
                        },
                        _defaultCloseCharacterUI1WithoutCloseUI
                    }, cts);
                    
                    hc.SetSpot(SpotID.Home);
                }

                // All regular characters, their canvases and both base-class heroines are hidden
                // before the cutscene starts.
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

                // Gallery replays use the default VoiceRain; every other value is random from 0 to
                // 1 and is rolled again on each retry.
                var rain = isGallery ? PlayerConfig.Default.VoiceRain : UnityEngine.Random.Range(0f, 1f);
                // Besides being passed on, light becomes the fog density after EventSE4, and the
                // final config is built from that density.
                var light = UnityEngine.Random.Range(0f, 1f);
                var calm = UnityEngine.Random.Range(0f, 1f);
                var wind = UnityEngine.Random.Range(0f, 1f);

                var slp = UnityEngine.Random.Range(0f, 1f);
                var di = UnityEngine.Random.Range(0f, 1f);
                var cw = UnityEngine.Random.Range(0f, 1f);
                var vw = UnityEngine.Random.Range(0f, 1f);
                var im = UnityEngine.Random.Range(0f, 1f);
                
                T(slp);
                await hc.FadeInFromBlack();

                T(nt => hc.RainPitch = nt, H(1.0f, 0.95f, 1.0f));
                await UniTask.Delay(TimeSpan.FromSeconds(4.5f), cancellationToken: cts);
                T(nt => hc.RainPitch = nt, H(0.95f, 1.0f, 1.0f));
                await W(hc.Narration(Texts.EventSE0, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(di);
                await UniTask.Delay(TimeSpan.FromSeconds(3.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE1, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                T(cw);

                // _bgm loops until StopDMW after the long wait below; the click handler installed
                // there also calls StopDMW.
                PlaySceneController.Instance.PlayDMW(_bgm, isLoop: true);
                await UniTask.Delay(TimeSpan.FromSeconds(8.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE2, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(vw);

                hc.Heroine1.SetActive(true);
                // Plain assignment replaces whatever HomeController's OnClickHighlightObject1
                // held; it is set just before the 49.5 s wait, which gives the player time to
                // click.
                Obmelia.PlayScene.HomeController.Instance.OnClickHighlightObject1 = OnClickHighlightObject1;
                await UniTask.Delay(TimeSpan.FromSeconds(49.5f), cancellationToken: cts);

                PlaySceneController.Instance.StopDMW();
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE3, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(19.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE4, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(light);
                // Fog density becomes the random value, for example 0.3.
                renderSettings.fogDensity = light;
                await UniTask.Delay(TimeSpan.FromSeconds(2.5f), cancellationToken: cts);
                await W(hc.Narration(Texts.EventSE5, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(calm);
                await UniTask.Delay(TimeSpan.FromSeconds(12.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE6, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE7, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);
                
                // The view moves to sector 6 without a sound of its own.
                hc.SetSector(SpotID.Home, 6, playAudio: false);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE8, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(3.5f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE9, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);

                await W(hc.Narration(Texts.EventSE10, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(0.5f), cancellationToken: cts);

                T(striv =>
                {
                    _searchingAsamiInstance.GetComponentInChildren<CircleNoiseSurround>().Strength = striv;
                }, H(0.0f, 1.0f, 2.0f));
                await UniTask.Delay(TimeSpan.FromSeconds(2.5f), cancellationToken: cts);
                
                T(hc.Fade.FadeOut);
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);

                // After the 2 s wait that follows the fade-out call, the player's room and the
                // clone are shown, the clone's noise strength is set to 0.25 and fog is turned
                // off.
                _eventPlayerRoom.SetActive(true);
                _searchingAsamiInstance.SetActive(true);
                _searchingAsamiInstance.GetComponentInChildren<CircleNoiseSurround>().Strength = 0.25f;
                renderSettings.fog = false;
                // Called right after fog is switched off, here and again before the final
                // background swap.
                DynamicBatchingPurposeLightingFixer.FixFogShader();

                T(hc.Fade.FadeIn);
                await UniTask.Delay(TimeSpan.FromSeconds(3.5f), cancellationToken: cts);
            
                // Event copies of both configs with post-processing on, a 0.4 depth-of-field ratio
                // and no vignette; hc's own configs are left as they are.
                var eventAsamiPlayerConfig = new PlayerConfig(hc.AsamiPlayerConfig with { PostProcessingEnable = true, DOFRatio = 0.4f, Vignette = VignetteIntensity.Off});
                var eventTakanePlayerConfig = new PlayerConfig(hc.TakanePlayerConfig with { PostProcessingEnable = true, DOFRatio = 0.4f, Vignette = VignetteIntensity.Off});
                eventAsamiPlayerConfig.Apply(eventAsamiPlayerConfig);
                eventTakanePlayerConfig.Apply(eventTakanePlayerConfig);

                // A player name with the given prefix picks the Asami audio source, and other
                // names pick AsamiMout; the volume starts muted.
                var aud = hc.Conf.PlayerName.StartsWith("あさみ") ? hc.GetAudio(PlaySceneController.AudioType.Asami) : hc.GetAudio(PlaySceneController.AudioType.AsamiMout);
                aud.volume = 0.0f;
                // The eyes fade to 0.6 closed and back to open, each fade awaited.
                await W(hc.Player.FadeEyesClosed(0.6f));
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);
                await W(hc.Player.FadeEyesClosed(0.0f));
                
                await UniTask.Delay(TimeSpan.FromSeconds(0.5f), cancellationToken: cts);
                
                var v = aud.volume;
                // With the volume still at 0.0f from above, DOTween raises it from 0 to 1 over 8.7
                // s while the narration runs.
                T(DOVirtual.Float(v, 1.0f, 8.7f, a => aud.volume = a));

                await W(hc.Narration(Texts.EventSE11, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(7.5f), cancellationToken: cts);
                T(wind);
                T(light);
                // Fog comes back on here without a FixFogShader call.
                renderSettings.fog = true;
                await UniTask.Delay(TimeSpan.FromSeconds(3.0f), cancellationToken: cts);
                
                // Blink sequence: closed, open, closed again, with the final opening after
                // EventSE12.
                hc.Player.CloseEyes(false);
                await UniTask.Delay(TimeSpan.FromSeconds(2.0f), cancellationToken: cts);
                hc.Player.OpenEyes();
                await UniTask.Delay(TimeSpan.FromSeconds(1.0f), cancellationToken: cts);
                hc.Player.CloseEyes(false);

                await UniTask.Delay(TimeSpan.FromSeconds(0.35f), cancellationToken: cts);
                await W(hc.Narration(Texts.EventSE12, Heroine1, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                T(slp);
                await UniTask.Delay(TimeSpan.FromSeconds(3.0f), cancellationToken: cts);
                
                hc.Player.OpenEyes();
                
                await W(hc.Narration(Texts.EventSE13, Heroine1, rain: rain, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(5.0f), cancellationToken: cts);

                // This narration passes no heroine, unlike the others.
                await W(hc.Narration(Texts.EventSE14, rain: rain, ap: hc.AsamiPlayerConfig, tp: hc.TakanePlayerConfig));
                await UniTask.Delay(TimeSpan.FromSeconds(0.5f), cancellationToken: cts);
                T(wind);
                await UniTask.Delay(TimeSpan.FromSeconds(3.0f), cancellationToken: cts);
                
                T(hc.Fade.FadeOut);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f), cancellationToken: cts);
                
                // Final config from Takane's config: zoom 120, eyes open, night light, a very dark
                // vignette and fog drawn. FogDistance is built from the current density, zero and
                // five times the density; at density 0.3 those are 0.3, 0 and 1.5.
                var searchStoryConfig = new PlayerConfig(Obmelia.PlayScene.HomeController.Instance.TakanePlayerConfig with
                {
                    ZoomLevel = 120f,
                    EyesClosed = 0.0f,
                    ImgIntensity = PlayerConfig.Default.ImgIntensity,
                    DrawFog = true,
                    FogDistance = new ClampedFloat(renderSettings.fogDensity, 0.0f, renderSettings.fogDensity * 5),
                    Light = LightColor.Night,
                    Calm = HorizontalAlignment.Center,
                    Vignette = VignetteIntensity.VeryDark
                });
                
                searchStoryConfig.Apply(searchStoryConfig);

                renderSettings.fog = false;
                DynamicBatchingPurposeLightingFixer.FixFogShader();
                
                _eventPlayerRoom.SetActive(false);
                // The room object is hidden, and the night guest room background and foreground
                // sprites are loaded one after the other and turned on before the fade-in.
                hc.HomeRootCanvas._commonEventBackgroundImage.sprite = await Obmelia.GameManager.LoadAddressableAssetAsync<Sprite>(AddressableKey2.NightGuestroom);
                hc.HomeRootCanvas._commonEventBackgroundImage.enabled = true;
                hc.HomeRootCanvas._commonEventForegroundSprite.sprite = await Obmelia.GameManager.LoadAddressableAssetAsync<Sprite>(AddressableKey2.NightGuestroomEvent);
                hc.HomeRootCanvas._commonEventForegroundSprite.enabled = true;
                // Zoom amount is 1 minus EventZoomFactor.
                hc.HomeRootCanvas._commonEventZoomAmount.value = 1.0f - Obmelia.PlayScene.HomeController.HomeRootCanvas.EventZoomFactor;
                hc.Character1.SetActive(false);
                hc.Character2.SetActive(false);
                T(hc.Fade.FadeIn);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f), cancellationToken: cts);
                hc.CameraControl(Vector2.zero, true, true);

                // The volume takes the arguments 1.0, 0.5 and 4.0 before the closing narration.
                T(vol => aud.volume = vol, H(1.0f, 0.5f, 4.0f));

                await W(hc.HorimiyaNarration(Texts.EventSE15, renderSettings, searchStoryConfig));
                
                // The Interact input action is turned on before the loop ends after a full run.
                hc.InputActionSet.Interact.Enable();

                break;
            }
            catch (OperationCanceledException)
            {
                // Cancellation skips the retry rule and ends the scene.
                throw;
            }
            catch (Exception ex)
            {
                // Failures with tryCount 0 to 2 are logged and retried; the fourth is rethrown, so
                // there are at most four runs, each starting again from the top.
                if (tryCount >= 3)
                {
                    throw;
                }

                Debug.LogWarning(ex);
            }
            
            ++tryCount;
        }
    }

    public override UniTask<bool> Complete()
    {
        return base.Complete();
    }
    
    /// <summary>
    /// Handler attached in Activate and during gallery guidance; a click on a sector 7 object moves
    /// the view to that sector through a synchronous state update.
    /// </summary>
    private void OnClickHighlightObject(IHighlightable highlightable)
    {
        var sectorID = HomeController.Instance.GetSectorID(highlightable as Component);
        if (sectorID == EventSector) 
        {
            PlaySceneController.Instance.UpdateState(this, hc =>
            {
                hc.SetSector(SpotID.Home, EventSector);

                return UniTask.CompletedTask;
            });
        }
    }

    /// <summary>
    /// Installed during the long wait in Play. It plays a clip from AudioClips1 and stops the
    /// looping music, then moves fog density from its current value toward 0.05 over 1.5 s. It also
    /// takes the selected voice volume from 0.5 to 1.0.
    /// </summary>
    private void OnClickHighlightObject1(BaseEventData eventData)
    {
        PlaySceneController.Instance.PlaySE1(HomeController.AudioClips1[133]);
        PlaySceneController.Instance.StopDMW();

        T(light => renderSettings.fogDensity = light, H(renderSettings.fogDensity, 0.05f, 1.5f));
        var hc = HomeController.Instance;
        var aud = hc.Conf.PlayerName.StartsWith("あさみ") ? hc.GetAudio(PlaySceneController.AudioType.Asami) : hc.GetAudio(PlaySceneController.AudioType.AsamiMout);
        T(vol => aud.volume = vol, H(0.5f, 1.0f, 1.5f));
        
        T(nt => HomeController.Instance.RainPitch = nt, H(1.0f, 1.0f, 1.0f));
    }
}
