/*
 * Gives the home the members its stories drive: serialized canvases, figures and audio sources,
 * plus settings and small helper objects for weather, fade, eyes and input. Spot and sector
 * changes go through SpotManager and narrated lines go through CommonUIManager's dialogue, while
 * many calls only store a value (Config, Video, CameraPosition, the Gachi text) for other code to
 * read. Delayed effects are started and left running, so their callers do not wait for them.
 */
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Command;
using Obmelia.PlayScene.ConfigData;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Home
{
    // The home's narration layer (HomeController.Instance), as Asami's home stories drive it: the canvases and figures
    // they show, the narrated lines (the dialogue window, a click goes on), the voices and the view's settings
    public partial class Home
    {
        [SerializeField] public GameObject[] CommandCanvas = new GameObject[CommandDefinition.CommandCanvasCount];
        [SerializeField] public Canvas CharacterCanvas1;
        [SerializeField] public GameObject CharacterCanvas2, CharacterCanvas3, CharacterCanvas4, CharacterCanvas5, PlayerCanvas;
        [SerializeField] public GameObject Character1, Character2, Character3, Character4, Character5, Heroine1;
        [SerializeField] public GameObject _eventLivingRoom;
        [SerializeField] public AudioSource SE1, _asamiVoice, _asamiMoutVoice;
        [SerializeField] public HomeController.HomeRootCanvas HomeRootCanvas;
        [SerializeField] public Text GachiText;

        public PlayerConfig AsamiPlayerConfig = PlayerConfig.Default;
        public PlayerConfig TakanePlayerConfig = PlayerConfig.Default;
        public PlayerConfig Config = PlayerConfig.Default;
        public float RainPitch = 1f;
        public CharacterID Heroine1ID;
        public HomeController.VideoKind Video;
        public Vector2 CameraPosition;

        /// <summary>
        /// These helpers are created with the home and never replaced, so references to them stay
        /// valid.
        /// </summary>
        public readonly HomeWeather Weather = new();
        public readonly HomeConf Conf = new();
        public readonly HomeFade Fade = new();
        public readonly HomePlayerView Player = new();
        public readonly HomeInputActions InputActionSet = new();

        // A lit-up object of the home is clicked (its sector tells which)
        public event Action<IHighlightable> OnClickHighlightObject;
        public Action<BaseEventData> OnClickHighlightObject1;

        public void SetSpot(SpotID spotID)
        {
            // Entering only on a change keeps a call for the current spot from entering it again.
            if (SpotManager.Instance.CurrentSpot != spotID) SpotManager.Instance.Enter(spotID);
        }

        public void SetSector(SpotID spotID, int sectorID, bool playAudio = true)
        {
            SetSpot(spotID);
            // The sector move is not awaited, so SetSector returns before the move completes.
            SpotManager.Instance.MoveSector(sectorID).Forget();
        }

        public record SpotSector(GameObject Current);

        /// <summary>
        /// Current is null when the spot or that sector is not registered.
        /// </summary>
        public SpotSector GetSpotSector(SpotID spotID, int sectorID) =>
            new(SpotManager.Instance._spots.TryGetValue(spotID, out var spot) && spot.Sectors.TryGetValue(sectorID, out var sector) ? sector.gameObject : null);

        /// <summary>
        /// Returns the key of the first sector whose transform is the component's own or an
        /// ancestor of it; a null component or no match gives -1.
        /// </summary>
        public int GetSectorID(Component component) =>
            component == null ? -1 : Sectors.Where(pair => component.transform.IsChildOf(pair.Value.transform)).Select(pair => pair.Key).DefaultIfEmpty(-1).First();

        public async UniTask FadeInFromBlack()
        {
            // Covers the screen, waits one fade duration, then uncovers it.
            Fade.FadeOut();
            await UniTask.Delay(TimeSpan.FromSeconds(MonoBehaviourEventBase.FadeDuration));
            Fade.FadeIn();
        }

        // A narrated line: it shows in the dialogue window, by its speaker, and waits for the player's click
        public UniTask Narration(string text, GameObject speaker = null, float rain = 0f, PlayerConfig ap = null, PlayerConfig tp = null)
        {
            if (ap != null) Config = ap;
            // The speaker shown is its GameObject's name, or empty when there is none; without a
            // CommonUIManager the task completes at once and nothing is shown.
            return CommonUIManager.Instance != null
                ? CommonUIManager.Instance.StartDialogue(new DialogueData(speaker != null ? speaker.name : string.Empty, text))
                : UniTask.CompletedTask;
        }

        public UniTask Narration(DialogExpression expression, GameObject speaker = null, float rain = 0f, PlayerConfig ap = null, PlayerConfig tp = null) =>
            Narration(expression.Text, speaker, rain, ap, tp);

        // The closing narration over the whole screen, in the story's last view
        public UniTask HorimiyaNarration(string text, EventRenderSettings renderSettings, PlayerConfig config)
        {
            // Stores the config before narrating the text through Narration.
            Config = config;
            return Narration(text);
        }

        /// <summary>
        /// The kind is stored after the delay in a task left running, so the caller returns at
        /// once.
        /// </summary>
        public void PlayVideo(HomeController.VideoKind kind, bool loop, float delay = 0f) =>
            UniTask.Delay(TimeSpan.FromSeconds(delay)).ContinueWith(() => Video = kind).Forget();

        // A cry over the scene
        public void Gachi(float delay, string text) =>
            UniTask.Delay(TimeSpan.FromSeconds(delay)).ContinueWith(() => { if (GachiText != null) GachiText.text = text; }).Forget();

        /// <summary>
        /// The Asami type gets the voice source; every other type gets the other one.
        /// </summary>
        public AudioSource GetAudio(PlaySceneController.AudioType type) => type == PlaySceneController.AudioType.Asami ? _asamiVoice : _asamiMoutVoice;

        public void SetHeroine1(CharacterID characterID)
        {
            Heroine1ID = characterID;
            // The figure shows for any character but None; the ID is stored even when there is no
            // figure.
            if (Heroine1 != null) Heroine1.SetActive(characterID != CharacterID.None);
        }

        /// <summary>
        /// Only the position is recorded.
        /// </summary>
        public void CameraControl(Vector2 position, bool immediate, bool follow) => CameraPosition = position;
    }

    public class HomeWeather
    {
        public float LightHour;
        public void UpdateLightAuto(float hour) => LightHour = hour;
    }

    public class HomeConf
    {
        /// <summary>
        /// Read from the account on each access, not kept.
        /// </summary>
        public string PlayerName => DataManager.Account.UserName;
    }

    // The black cover of the home's screen
    public class HomeFade
    {
        /// <summary>
        /// FadeOut sets this to true and FadeIn sets it to false; FadeInFromBlack does both with a
        /// wait between.
        /// </summary>
        public bool IsCovered;
        public void FadeOut() => IsCovered = true;
        public void FadeIn() => IsCovered = false;
    }

    // The player's view: the eyes close and open
    public class HomePlayerView
    {
        public float EyesClosed;

        /// <summary>
        /// Waits one fade duration, then sets the amount in one step, with nothing easing between.
        /// </summary>
        public async UniTask FadeEyesClosed(float amount)
        {
            await UniTask.Delay(TimeSpan.FromSeconds(MonoBehaviourEventBase.FadeDuration));
            EyesClosed = amount;
        }

        public void CloseEyes(bool immediate) => EyesClosed = 1f;
        public void OpenEyes() => EyesClosed = 0f;
    }

    public class HomeInputActions
    {
        public readonly InputToggle Interact = new();

        public class InputToggle
        {
            /// <summary>
            /// Input starts enabled.
            /// </summary>
            public bool Enabled = true;
            public void Enable() => Enabled = true;
            public void Disable() => Enabled = false;
        }
    }
}
