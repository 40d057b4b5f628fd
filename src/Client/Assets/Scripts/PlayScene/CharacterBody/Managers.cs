/*
 * Gathers the play scene's services behind static properties of Managers, each created once along
 * with the class. Most members pass straight on to a scene manager or to Resources. A few keep
 * state of their own: FxAudio builds one persistent AudioSource on the first effect,
 * PresentationService holds a presentation's name while it plays, and DialogueTable loads and
 * localises a heroine's lines once and then caches them per character.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Obmelia.PlayScene
{
    // Short access to the play scene's services (sound, UI, resources, scene, scenarios, time, events).
    public static partial class Managers
    {
        public class AudioService
        {
            public void PlaySfx(AudioClip clip) => PlayScene.AudioManager.Instance.PlaySE(clip);
            /// <summary>
            /// Button sounds and other effects go through the same PlaySE call.
            /// </summary>
            public void PlayButtonSfx(AudioClip clip) => PlayScene.AudioManager.Instance.PlaySE(clip);
        }

        public class FxAudio
        {
            public AudioSource _fxSource;

            // The source of the current effect (created on first use).
            public AudioSource _fxAudioSource
            {
                get
                {
                    // Unity's null check also catches a destroyed component, so a lost source is
                    // built again on the next use.
                    if (_fxSource == null)
                    {
                        var root = new GameObject("FxAudio");
                        // Kept across scene loads so that the cached source is still valid after a
                        // scene change.
                        UnityEngine.Object.DontDestroyOnLoad(root);
                        _fxSource = root.AddComponent<AudioSource>();
                    }
                    return _fxSource;
                }
            }

            public void PlayFXSound(AudioClip clip)
            {
                if (clip == null) return;
                // One source plays one effect at a time, so a new clip replaces one that is still
                // playing.
                _fxAudioSource.clip = clip;
                _fxAudioSource.Play();
            }

            /// <summary>
            /// The clip is loaded from Resources/BGM/&lt;name&gt; and passed on with 0.5f. A name
            /// with no asset passes null.
            /// </summary>
            public void PlayBGM(string bgmName) => BGMManager.Instance.Play(Resources.Load<AudioClip>($"BGM/{bgmName}"), 0.5f);
        }

        public class UIService
        {
            public T GetSceneUI<T>() where T : Component => UIManager.Find<T>();

            public T ShowPopupUI<T>() where T : Component
            {
                var popup = UIManager.Find<T>();
                // When no popup of that type is found, null is returned and nothing is activated.
                if (popup != null) popup.gameObject.SetActive(true);
                return popup;
            }
        }

        public class ResourceService
        {
            public T Load<T>(string path) where T : UnityEngine.Object => Resources.Load<T>(path);
        }

        // The current scene under the name the heroine code gives it (Define.Scene): the play scene, loaded as
        // Constants.SceneIndex.MAIN_SCENE, is its MainScene
        public class SceneService
        {
            public readonly record struct SceneName(string name);

            /// <summary>
            /// The active scene's name is compared with the text "MAIN_SCENE". Any other scene name
            /// passes through unchanged.
            /// </summary>
            public SceneName CurrentScene => new(SceneManager.GetActiveScene().name == nameof(Constants.SceneIndex.MAIN_SCENE)
                ? nameof(Define.Scene.MainScene) : SceneManager.GetActiveScene().name);
        }

        public class PresentationService
        {
            public string Name { get; private set; }

            // Plays the scenario label of a presentation and waits for its end.
            public async UniTask PlayAsync(string presentationName)
            {
                // Other code can read the name while the scenario runs. The finally block clears
                // it even when the scenario throws or is cancelled.
                Name = presentationName;
                try { await ScenarioManager.Instance.StartScenario(presentationName); }
                finally { Name = null; }
            }
        }

        public class TimeInfo
        {
            /// <summary>
            /// Without a TimeManager, the default TimeID is returned.
            /// </summary>
            public TimeID GetNowCustomTimeID() => TimeManager.Instance != null ? TimeManager.Instance.CurrentTime : default;
        }

        public class GameDataService
        {
            public TimeInfo TimeInfoManager { get; } = new();
            public Language Language => OptionManager.Language;
        }

        public partial class EventService
        {
            // Heroines that cannot be talked to right now (busy in an event).
            public readonly List<CharacterID> UnavailableCharacterIDList = new();
        }

        // A heroine's lines by time of day, read from Resources/Dialogue/<table>/<CharacterID> (JSON: TimeID -> lines).
        public class DialogueTable
        {
            public readonly string _tableName;
            public readonly Dictionary<CharacterID, Dictionary<TimeID, List<DialogueData>>> _cache = new();

            public DialogueTable(string tableName) => _tableName = tableName;

            public Dictionary<TimeID, List<DialogueData>> GetItemByCharacterID(CharacterID characterID)
            {
                // A character's table is built once. Later calls return the same dictionary, so
                // edits made by a caller stay in the cache.
                if (_cache.TryGetValue(characterID, out var lines)) return lines;
                lines = new Dictionary<TimeID, List<DialogueData>>();
                // Every TimeID starts with an empty list, so a missing file or a time the JSON
                // leaves out still gives a list and never a missing key.
                foreach (TimeID time in Enum.GetValues(typeof(TimeID))) lines[time] = new List<DialogueData>();
                var text = Resources.Load<TextAsset>($"Dialogue/{_tableName}/{characterID}");
                // An absent text asset or an empty one leaves every list empty.
                if (text != null && !string.IsNullOrEmpty(text.text))
                    foreach (var pair in JsonConvert.DeserializeObject<Dictionary<TimeID, List<DialogueData>>>(text.text))
                    {
                        // the lines are text keys of the localize table
                        foreach (var line in pair.Value) line.Text = LocalizeManager.LocalizeText(line.Text);
                        // A time listed in the JSON swaps its empty list for the parsed lines.
                        lines[pair.Key] = pair.Value;
                    }
                // The assignment yields the stored dictionary, so the cache and the caller hold
                // the same object.
                return _cache[characterID] = lines;
            }
        }

        public partial class PlayerCharacters
        {
            // The heroine's running data (shared, not a copy).
            public CharacterData GetCharacterByCharacterIDWithoutClone(CharacterID characterID)
            {
                // A heroine not yet in CharacterData.Characters gets a new entry there, so the
                // call always returns a stored object.
                if (!CharacterData.Characters.TryGetValue(characterID, out var data))
                    CharacterData.Characters[characterID] = data = new CharacterData(characterID);
                return data;
            }
        }

        public class ObjectService
        {
            public PlayerCharacters Pc { get; } = new();
        }

        public class DTOService
        {
            /// <summary>
            /// Each table reads its own folder under Resources/Dialogue, named by the string passed
            /// here.
            /// </summary>
            public DialogueTable TalkDialogueDTO { get; } = new("Talk");
            public DialogueTable GiftDialogueDTO { get; } = new("Gift");
        }

        public static DTOService DTO { get; } = new();
        public static ObjectService Object { get; } = new();
        public static AudioService Audio { get; } = new();
        public static FxAudio AudioManager { get; } = new();
        public static UIService UI { get; } = new();
        public static ResourceService Resource { get; } = new();
        public static SceneService Scene { get; } = new();
        public static PresentationService ScenePresentation { get; } = new();
        public static GameDataService GameData { get; } = new();
        public static EventService Event { get; } = new();
    }
}
