/*
 * Static helpers that the play scene's events call for player input, the balloon, music, scroll,
 * message window, fades and panels. Most of these members change a stored value or a scene object
 * and return a completed UniTask. The fades, the scroll slide and Bgm.Stop do wait, and
 * Talk.Difficulty returns whatever the scenario start returns. Input overrides and the refreshed
 * scene objects are shared static state, and Initialize and Terminate reset both of them.
 * PlaygroundContainer.FadeMove chains FadeOut, a move and FadeIn, so the position changes while
 * the screen is dark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Dordezo;
using GPM.Perspective.View.Category;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia
{
    // The play scene's services as the treasure events call them
    public static partial class Env
    {
        public static partial class Game
        {
            // An event session starts and ends with the player's input handed back and no scene objects held
            public static void Initialize() => Terminate();

            public static void Terminate()
            {
                // Clear calls Apply only when some override was held, so a session that overrode
                // nothing leaves heroine interactability as it was.
                PlayerInput.Clear();
                // This only forgets the tracked objects; it does not refresh, hide or destroy
                // them.
                ScrollRefreshController.Reset();
            }

            /// <summary>
            /// Keeps a set of override IDs. Interactivity depends only on whether NotInteractive is
            /// in the set; other IDs are stored but change nothing that Apply sets.
            /// </summary>
            public static class PlayerInput
            {
                /// <summary>
                /// Because this is a set, overriding the same ID twice counts once, and a single
                /// Closed call releases it.
                /// </summary>
                static readonly HashSet<PlayerInputOverrideID> Overrides = new();
                public static bool IsInteractive => !Overrides.Contains(PlayerInputOverrideID.NotInteractive);

                /// <summary>
                /// Apply runs only when the ID was newly added, so a repeated override does not
                /// walk the heroines again.
                /// </summary>
                public static UniTask Override(PlayerInputOverrideID id) { if (Overrides.Add(id)) Apply(); return UniTask.CompletedTask; }
                /// <summary>
                /// Removing an ID that is not held does nothing; Apply runs only when something was
                /// actually removed.
                /// </summary>
                public static UniTask Closed(PlayerInputOverrideID id) { if (Overrides.Remove(id)) Apply(); return UniTask.CompletedTask; }
                public static void Clear() { if (Overrides.Count == 0) return; Overrides.Clear(); Apply(); }

                // the heroines can't be clicked while the player is not in control
                static void Apply()
                {
                    // Without a CharacterManager or its character table, nothing is changed.
                    var manager = CharacterManager.Instance;
                    if (manager == null || manager._characters == null) return;
                    // Null entries and heroines without a CharacterBody are skipped.
                    foreach (var character in manager._characters.Values)
                        if (character != null && character.CharacterBody != null) character.CharacterBody.Interactable = IsInteractive;
                }
            }

            // The player's balloon over the island
            public static class Balloon
            {
                static GameObject _base;
                /// <summary>
                /// Unity's overloaded null check treats a destroyed object as null, so a destroyed
                /// balloon is replaced by a new empty GameObject named Balloon.
                /// </summary>
                public static GameObject BalloonBase => _base != null ? _base : _base = new GameObject("Balloon");

                /// <summary>
                /// Creates the balloon first if needed, then toggles it and completes at once.
                /// </summary>
                public static UniTask SetActive(bool active)
                {
                    BalloonBase.SetActive(active);
                    return UniTask.CompletedTask;
                }
            }

            /// <summary>
            /// Thin wrappers over BGMManager's audio source; every member uses BGMManager.Instance
            /// without a null check.
            /// </summary>
            public static class BgmPlayer
            {
                public class Track { public BgmParam.BgmID _bgmID; }
                /// <summary>
                /// Records which known track is current: Bgm.Play sets it from the clip name and
                /// ResetGalleryKitchenAudioState clears it to None.
                /// </summary>
                public static readonly Track _bgm = new();

                public static float Volume
                {
                    get => BGMManager.Instance.Source.volume;
                    set => BGMManager.Instance.Source.volume = value;
                }

                /// <summary>
                /// Fades only when fade is true and the length is positive, converting milliseconds
                /// to seconds (500 becomes 0.5) and fading the reserved track name. Any other input
                /// stops at once.
                /// </summary>
                public static void Stop(bool fade, int milliseconds)
                {
                    if (fade && milliseconds > 0) BGMManager.Instance.FadeOut(BGMManager.Instance.ReservedBGMName, milliseconds / 1000f);
                    else InstantStop();
                }

                /// <summary>
                /// Kills DOTween tweens that target the source before stopping it, so a running
                /// fade does not keep acting on the stopped source.
                /// </summary>
                public static void InstantStop()
                {
                    DOTween.Kill(BGMManager.Instance.Source);
                    BGMManager.Instance.Source.Stop();
                }
            }

            public static partial class Bgm
            {
                /// <summary>
                /// One fade length, in seconds, used both for starting and for stopping music.
                /// </summary>
                public const float FadeSeconds = 0.5f;

                public static void Play(AudioClip clip)
                {
                    // A null clip is ignored, leaving the current music and its recorded ID
                    // unchanged.
                    if (clip == null) return;
                    // The clip name must match a BgmID member to be recorded. For example, a clip
                    // named BGM_park_day records BGM_park_day, and any other name records None.
                    BgmPlayer._bgm._bgmID = Enum.TryParse<BgmParam.BgmID>(clip.name, out var id) ? id : BgmParam.BgmID.None;
                    BGMManager.Instance.Play(clip, FadeSeconds);
                }

                public static void Play(BgmParam.BgmID bgmID, bool loop)
                {
                    // Loads from a Resources path equal to the member name; a missing asset
                    // returns before the loop flag or the music is touched.
                    var clip = Resources.Load<AudioClip>(bgmID.ToString());
                    if (clip == null) return;
                    // Renaming the clip to the ID lets the other Play overload parse it back to
                    // the same BgmID.
                    clip.name = bgmID.ToString();
                    // The loop flag is set on the shared source, so it also applies to whatever
                    // that source plays later until it is changed.
                    BGMManager.Instance.Source.loop = loop;
                    Play(clip);
                }

                public static async UniTask Stop()
                {
                    // 0.5 seconds becomes 500 ms here, and BgmPlayer.Stop turns it back into 0.5 s
                    // for the fade.
                    BgmPlayer.Stop(true, (int)(FadeSeconds * 1000));
                    // Callers resume after the fade length; this delay runs separately from the
                    // fade tween and is not tied to it.
                    await UniTask.Delay(TimeSpan.FromSeconds(FadeSeconds));
                }
            }

            public static class Event
            {
                public static class Talk
                {
                    // the event's lines: its scenario label
                    public static UniTask Difficulty(EventID eventID) =>
                        ScenarioManager.Instance != null ? ScenarioManager.Instance.StartScenario(eventID.ToString()) : UniTask.CompletedTask;
                }

                // the event takes the stage: it is the one playing
                public static void AddEvent(MonoBehaviourEventBase ev)
                {
                    // Nothing happens without an EventManager; otherwise ev is dereferenced, so it
                    // must not be null.
                    if (EventManager.Instance != null) EventManager.Instance._playingEventID = ev.EventID;
                }
            }

            // The view over the island's long scroll (distance along it)
            public static class Scroll
            {
                /// <summary>
                /// Written by ReturnStart and by the tween in SlideAutoTimeScale.
                /// </summary>
                public static float Distance { get; private set; }
                /// <summary>
                /// Toggled only by SetAll and SetBack; Terminate resets neither this nor
                /// Interactive.
                /// </summary>
                public static bool IsAll { get; private set; }
                public static bool Interactive { get; private set; } = true;

                public static UniTask SetAll() { IsAll = true; return UniTask.CompletedTask; }
                public static UniTask SetBack() { IsAll = false; return UniTask.CompletedTask; }
                public static UniTask SetInteractive(bool interactive) { Interactive = interactive; return UniTask.CompletedTask; }
                /// <summary>
                /// Jumps to zero at once with no tween; a slide that is still running keeps writing
                /// Distance afterwards.
                /// </summary>
                public static void ReturnStart() => Distance = 0f;

                // slides by itself from the distance to the point, one second, whatever the game speed
                public static UniTask SlideAutoTimeScale(float from, Vector3 to) =>
                    DOVirtual.Float(from, to.z, 1f, v => Distance = v).SetEase(Ease.InOutQuad).SetUpdate(true).ToUniTask();
            }

            public static class WaterAngelScroll
            {
                /// <summary>
                /// Resets Scroll.Distance to zero and completes at once.
                /// </summary>
                public static UniTask ReturnStartAndAddList() { Scroll.ReturnStart(); return UniTask.CompletedTask; }
            }

            /// <summary>
            /// HistoryPoint is recomputed on every read. It walks every EventID, keeps names
            /// starting with TreasureEvent and counts those saved as Complete; three such events
            /// with two complete gives 2.
            /// </summary>
            public static class Score
            {
                // how many treasure nights have been seen
                public static int HistoryPoint => Enum.GetValues(typeof(EventID)).Cast<EventID>()
                    .Count(id => id.ToString().StartsWith("TreasureEvent") && EventManager.LoadState(id) == EventState.Complete);
            }

            public static class MessageWindow
            {
                /// <summary>
                /// Set by EventTitleDisplay; null while no title is shown.
                /// </summary>
                public static string Title { get; private set; }

                public static UniTask SetActive(bool active)
                {
                    // Only hiding does anything; passing true is a no-op here.
                    if (!active) CommonUIManager.Instance?.HideDialogue();
                    return UniTask.CompletedTask;
                }

                public static UniTask EventTitleDisplay(EventID eventID, bool show)
                {
                    // Hiding clears the title to null; showing takes the event's NameStringValue
                    // and logs it.
                    Title = show ? eventID.NameStringValue() : null;
                    if (show) Debug.Log($"[Event] {Title}");
                    return UniTask.CompletedTask;
                }
            }

            // The heroine of the scene speaks the event's lines, standing in the given pose
            public static class GalleryController
            {
                /// <summary>
                /// The last speaker and pose passed to OpenSaveGallery2; nothing here clears it.
                /// </summary>
                public static (CharacterID who, Env.Character.SpotID pose) Speaker { get; private set; }

                /// <summary>
                /// Records the speaker first, then, unless _isOpenOnly, starts the scenario through
                /// Talk.Difficulty, which completes at once without a ScenarioManager.
                /// </summary>
                public static UniTask OpenSaveGallery2(EventID eventID, CharacterID characterID, Env.Character.SpotID pose, bool _isOpenOnly = false)
                {
                    Speaker = (characterID, pose);
                    return _isOpenOnly ? UniTask.CompletedTask : Event.Talk.Difficulty(eventID);
                }

                /// <summary>
                /// Same as OpenSaveGallery2 with _isOpenOnly false, so it always goes on to the
                /// scenario.
                /// </summary>
                public static UniTask ReopenSaveGallery(EventID eventID, CharacterID characterID, Env.Character.SpotID pose) => OpenSaveGallery2(eventID, characterID, pose);
            }

            // The scene objects that follow the time of day, refreshed for the event and let go after it
            public static class ScrollRefreshController
            {
                /// <summary>
                /// Accumulates across Set calls until Reset, and an object passed twice is held
                /// twice.
                /// </summary>
                public static readonly List<GameObject> Objects = new();

                public static UniTask Set(GameObject[] objects)
                {
                    // A null array counts as empty, and null entries are dropped before adding.
                    Objects.AddRange((objects ?? Array.Empty<GameObject>()).Where(o => o != null));
                    // Every held object is refreshed, including those from earlier calls, and the
                    // true argument also reaches inactive children. For example, Set([a]) then
                    // Set([b]) refreshes a twice and b once.
                    foreach (var go in Objects)
                        foreach (var refresh in go.GetComponentsInChildren<ITimelyRefresh>(true)) refresh.RefreshTimely();
                    return UniTask.CompletedTask;
                }

                public static void Reset() => Objects.Clear();
            }

            public static class LayerCore
            {
                /// <summary>
                /// Only the current layer ID is stored; Release returns it to None, and nothing
                /// here shows or hides a layer.
                /// </summary>
                public static Env.LayerCore.LayerCoreID Current { get; private set; }
                public static UniTask Set(Env.LayerCore.LayerCoreID id) { Current = id; return UniTask.CompletedTask; }
                public static UniTask Release() { Current = Env.LayerCore.LayerCoreID.None; return UniTask.CompletedTask; }
            }

            public static class Fade
            {
                /// <summary>
                /// Holds a fade direction and animates FadeLoadingUI's image toward it; FadeOut and
                /// FadeIn are the two shared instances.
                /// </summary>
                public class Fader
                {
                    public readonly bool ToBlack;
                    public Fader(bool toBlack) => ToBlack = toBlack;

                    public async UniTask PlayAsync()
                    {
                        // Without a scene changer, or when its loading UI is not a FadeLoadingUI,
                        // this waits the same FadeDuration so callers keep their timing.
                        if (SceneChangerContainer.Instance == null || SceneChangerContainer.Instance._loadingUI is not FadeLoadingUI ui)
                        {
                            await UniTask.Delay(TimeSpan.FromSeconds(MonoBehaviourEventBase.FadeDuration));
                            return;
                        }
                        // The panel is shown before fading to black and hidden only after the
                        // image reaches alpha 0. Otherwise the fade would not be visible, or the
                        // panel would vanish mid-fade.
                        if (ToBlack) ui._mainPanel.SetActive(true);
                        // Tweens the image alpha to 1 when going to black and to 0 otherwise, over
                        // FadeDuration, and awaits its completion.
                        await ui._fadeImage.DOFade(ToBlack ? 1f : 0f, MonoBehaviourEventBase.FadeDuration).AsyncWaitForCompletion();
                        if (!ToBlack) ui._mainPanel.SetActive(false);
                    }
                }

                public static readonly Fader FadeOut = new(true);
                public static readonly Fader FadeIn = new(false);
            }

            public static class Text
            {
                public static class ExplanationText
                {
                    /// <summary>
                    /// PanelDisable only hides the common dialogue and completes at once.
                    /// </summary>
                    public class Panel { public UniTask PanelDisable() { CommonUIManager.Instance?.HideDialogue(); return UniTask.CompletedTask; } }
                    public static readonly Panel Text = new();
                }
            }

            public static class OneShot
            {
                /// <summary>
                /// Clip cache keyed by sound ID; ResetGalleryKitchenAudioState empties it.
                /// </summary>
                public static readonly Dictionary<OneShotSoundID, AudioClip> _clips = new();
            }

            public static partial class Cut
            {
                /// <summary>
                /// Only stores the state, and SetCutState is its one writer.
                /// </summary>
                public static CutState State { get; private set; }
                public static void SetCutState(CutState state) => State = state;
            }

            // the gallery's kitchen scene leaves no music or sound behind
            public static void ResetGalleryKitchenAudioState()
            {
                // Clears only the recorded track ID; music already playing on the source is not
                // stopped.
                BgmPlayer._bgm._bgmID = BgmParam.BgmID.None;
                OneShot._clips.Clear();
            }

            // The play screen's panels, closed when the treasure scene leaves for the playground
            public static partial class View
            {
                /// <summary>
                /// Each subclass passes itself as T, so Instance is one shared object per panel
                /// type. Panels start shown, and Close and Hide both just clear IsShown.
                /// </summary>
                public class Panel<T> where T : new()
                {
                    public static readonly T Instance = new();
                    public bool IsShown { get; set; } = true;
                    public void Close() => IsShown = false;
                    public void Hide() => IsShown = false;
                }

                /// <summary>
                /// This SortWindow and PlayScene.Sort.SortGroup are separate types, each with its
                /// own Instance.
                /// </summary>
                public static class Sort { public class SortWindow : Panel<SortWindow> { } }

                public static partial class PlayScene
                {
                    public class LoupeImage : Panel<LoupeImage> { }

                    /// <summary>
                    /// The message and touch-notify flags are kept apart from IsShown; closing the
                    /// group does not clear them.
                    /// </summary>
                    public class NotifyGroup : Panel<NotifyGroup>
                    {
                        public bool MessageShown, TouchNotifyShown;
                        public void SetActiveMessage(bool active) => MessageShown = active;
                        public void SetActiveTouchNotify(bool active) => TouchNotifyShown = active;
                    }

                    public static class Sort { public class SortGroup : Panel<SortGroup> { } }
                }

                public static class Playground
                {
                    public class PlaygroundContainer : Panel<PlaygroundContainer>
                    {
                        /// <summary>
                        /// Only a stored value; Move records it and does not move any Transform.
                        /// </summary>
                        public Vector3 Position { get; private set; }
                        public void Move(Vector3 position) => Position = position;

                        /// <summary>
                        /// Fade out, move and fade in are awaited in order. With no fade UI, this
                        /// becomes two FadeDuration delays around the move.
                        /// </summary>
                        public async UniTask FadeMove(Vector3 position)
                        {
                            await Fade.FadeOut.PlayAsync();
                            Move(position);
                            await Fade.FadeIn.PlayAsync();
                        }
                    }
                }
            }
        }
    }
}
