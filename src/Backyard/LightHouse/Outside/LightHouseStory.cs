using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse
{
    // A line with tags (its kind: an answer option, a 3D character gesture ...)
    public class NarrationDialogueData : DialogueData
    {
        public Dictionary<string, string> TagDict = new();
    }

    // The played state of a lighthouse scene (how often its story ran)
    public class SceneData
    {
        public int PlayCount;
    }

    public class StoryData
    {
        public readonly Dictionary<int, SceneData> SceneDatas = new();
    }

    // The lighthouse stories: scene play counts, the cleaning data and the cut scenes of the lighthouse
    public static class StorySystem
    {
        public class State
        {
            public StoryData Data { get; } = new();
        }

        public static State Current { get; } = new();
        public static StoryData Data => Current.Data;

        // The saved cleaning data; what the caller changes is kept
        public static LighthouseCleaningDTO GetLightHouseCleaningDTO()
        {
            var dto = DataRepositoryManager.Instance.GetLighthouseCleaningData();
            DataRepositoryManager.Instance.UpdateLighthouseCleaningData(dto);
            return dto;
        }

        // Lines as the player character speaks them (the lines the filter keeps are left as they are)
        public static List<DialogueData> ConvertDialogueDataToNana(List<DialogueData> datas, Func<DialogueData, bool> keep = null)
        {
            if (datas == null) return new List<DialogueData>();
            return datas.Select(d => keep != null && keep(d) || d.CharacterID != CharacterID.Player ? d
                : new DialogueData(CharacterID.Nana.CharacterName(true), d.HalfBodyName, d.Text) { CharacterID = CharacterID.Nana, Type = d.Type }).ToList();
        }

        // Plays the lines; yes runs when the player accepts the closing question
        public static async UniTask ShouldPlayAsync(List<DialogueData> datas, Action onYes = null)
        {
            if (datas == null || datas.Count == 0) return;
            await CommonUIManager.Instance.StartDialogue(ConvertDialogueDataToNana(datas));
            onYes?.Invoke();
        }

        // Plays a cut scene (scenario label) and fires the trigger when it ends
        public static void ShouldPlayCutscene(EventTrigger trigger, string label)
        {
            PlayCutscene().Forget();

            async UniTaskVoid PlayCutscene()
            {
                if (ScenarioManager.Instance != null) await ScenarioManager.Instance.StartScenario(label);
                trigger?.Invoke();
            }
        }
    }

    namespace Backyard
    {
        public class AndoData
        {
            public List<DialogueData> TalkDialogueDatas = new();
            public List<DialogueData> TalkYesNoDialogueDatas = new();
            public List<DialogueData> ExpandAskDialogueDatas = new();
            public List<DialogueData> ExpandDialogueDatas = new();
            public List<DialogueData> ExpandEndDialogueDatas = new();
        }

        public class BackyardData : SceneData
        {
            public AndoData Ando = new();
        }

        // Tag keys and values of the narration lines
        public static class Literal
        {
            public const string Type = "Type";
            public const string ResponseOption = "ResponseOption";
            public const string MakeBack3DCharacterGesture = "MakeBack3DCharacterGesture";
            public const string ShowBack3DCharacter = "ShowBack3DCharacter";
            public const string HideBack3DCharacter = "HideBack3DCharacter";
        }
    }

    namespace Outside
    {
        // The story player: paused while a cleaning animation runs
        public class ADVManager
        {
            public static ADVManager Instance { get; } = new();
            public bool Pause { get; set; }
        }

        // A message over the blurred screen
        public static class BlurAndNotification
        {
            public static async UniTask ShowMessageAsync(string message, float seconds)
            {
                CommonUIManager.Instance?.ShowNotice(message, seconds);
                await UniTask.Delay(TimeSpan.FromSeconds(seconds));
            }
        }

        public static class CoroutineHelper
        {
            public static void DelayedCall(Action action, float seconds)
            {
                Run().Forget();

                async UniTaskVoid Run()
                {
                    await UniTask.Delay(TimeSpan.FromSeconds(seconds));
                    action();
                }
            }
        }
    }
}
