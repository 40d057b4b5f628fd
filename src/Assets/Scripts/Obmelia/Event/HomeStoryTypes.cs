// The home's highlightable objects are the ones the events light up (SH.UI)
global using IHighlightable = SH.UI.IHighlightable;
using System;
using UnityEngine;

namespace Obmelia.PlayScene.ConfigData
{
    public enum VignetteIntensity { Off, Dark, VeryDark }
    public enum LightColor { Current, Night }
    public enum HorizontalAlignment { Left, Center, Right }

    public readonly record struct ClampedFloat(float Value, float Min, float Max);

    // How the home's view is set for a heroine's scene: camera, post-processing, the player's eyes and the voices' mix
    public record PlayerConfig
    {
        public static readonly PlayerConfig Default = new();

        public bool PostProcessingEnable { get; init; }
        public bool ProCamera2DZoomToFitEnabled { get; init; } = true;
        public float ZoomLevel { get; init; } = 5f;
        public float DOFFocalLength { get; init; }
        public float DOFRatio { get; init; }
        public VignetteIntensity Vignette { get; init; }
        public float VoiceRain { get; init; } = 0.5f;
        public float VoiceLight { get; init; }
        public float VoiceCalm { get; init; }
        public float VoiceWind { get; init; }
        public float EyesClosed { get; init; }
        public float ImgIntensity { get; init; } = 1f;
        public bool DrawFog { get; init; }
        public ClampedFloat FogDistance { get; init; }
        public LightColor Light { get; init; }
        public HorizontalAlignment Calm { get; init; }

        public PlayerConfig() { }

        public PlayerConfig(PlayerConfig original)
        {
            PostProcessingEnable = original.PostProcessingEnable;
            ProCamera2DZoomToFitEnabled = original.ProCamera2DZoomToFitEnabled;
            ZoomLevel = original.ZoomLevel;
            DOFFocalLength = original.DOFFocalLength;
            DOFRatio = original.DOFRatio;
            Vignette = original.Vignette;
            VoiceRain = original.VoiceRain;
            VoiceLight = original.VoiceLight;
            VoiceCalm = original.VoiceCalm;
            VoiceWind = original.VoiceWind;
            EyesClosed = original.EyesClosed;
            ImgIntensity = original.ImgIntensity;
            DrawFog = original.DrawFog;
            FogDistance = original.FogDistance;
            Light = original.Light;
            Calm = original.Calm;
        }

        // The home's view takes the settings
        public void Apply(PlayerConfig config)
        {
            var home = HomeController.Instance;
            if (home != null) home.Config = config;
        }
    }
}

namespace Obmelia.PlayScene.Command
{
    public static class CommandDefinition
    {
        // The home's command canvases: the common one, then one per kind of command (HomeController.ActionCommandKind)
        public const int CommandCanvasCount = 3;

        public enum HighlightType { Small, Huge }

        // What a forced command points at
        public class CommandTarget
        {
            public GameObject Target { get; private set; }
            public static CommandTarget Object(GameObject target) => new() { Target = target };
        }
    }

    // A command the player is led through in a replayed story: its action, the objects lit up, the one to click
    public class CompulsionCmd
    {
        public enum CompulsionActionType { None, Special, Move }

        public CompulsionActionType ActionType;
        public GalleryScene.EventGalleryIndex EventGalleryIndex;
        public CommandDefinition.HighlightType HighlightType;
        public Action EventAction;
        public string AnimatorTrigger;
        public string AnimatorParameter;
        public GameObject[] HighlightObjects = Array.Empty<GameObject>();
        public string BalloonText;
        public CommandDefinition.CommandTarget CommandTarget;
    }

    // A command button of the home's canvases; it blinks while the player is led to it
    public class CommandBase : MonoBehaviour
    {
        public bool IsBlinking;
        public void StopBlink() => IsBlinking = false;
    }

    // The addresses of the story's event pictures
    public static class AddressableKey2
    {
        public const string NightGuestroom = "Event/NightGuestroom";
        public const string NightGuestroomEvent = "Event/NightGuestroomEvent";
    }
}

namespace Obmelia.GalleryScene
{
    // The stories the gallery replays with forced commands
    public enum EventGalleryIndex { None, AsamiNap, AsamiSearch }
}

namespace Obmelia.PlayScene.Event
{
    public enum SEType { Slash, Punch, Fry2 }

    // A narration line with its tags (the voice's expression)
    public record DialogExpression(string Text, string Tags);

    // Takane cooking in the kitchen: each cut or fry plays its sound a number of times
    public class CookingTakane : MonoBehaviour
    {
        public SEType LastPlayed;
        public int PlayCount;

        public void Play(SEType type, int playCount = 1, int frameRate = 12)
        {
            LastPlayed = type;
            PlayCount += playCount;
        }
    }

    // The noise ring around Asami searching; its strength is tweened by the story
    public class CircleNoiseSurround : MonoBehaviour
    {
        public float Strength;
    }

    // A full-screen image the story fades in and out
    public class FadeImage : MonoBehaviour
    {
        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);
    }

    // The fog shader takes the changed fog settings
    public static class DynamicBatchingPurposeLightingFixer
    {
        public static int FixCount { get; private set; }
        public static void FixFogShader() => FixCount++;
    }
}
