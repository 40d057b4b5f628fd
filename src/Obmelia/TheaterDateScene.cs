/*
 * Gives the theater date a set of services reached through Game.Manager. The UI service only keeps
 * a list of opened window objects, and the audio service passes music to SoundManager. The screen
 * effects show the date scene's panel and picture text and then wait. The dialogue service shows
 * each line's character and says the line in turn. SetLanguageValue picks the English or the
 * Chinese text by the option language.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia
{
    public static class Extensions
    {
        // The text of the current language (Chinese text stands for the Japanese/Korean builds when no other is given)
        public static string SetLanguageValue(object owner, string zh = null, string en = null) =>
            OptionManager.Language == Language.English ? en ?? zh : zh ?? en;
    }
}

namespace Obmelia.PlayScene.Date
{
    public enum TransitionStyle { FromCurrentToMasked, FromMaskedToMasked }

    // Windows the theater date opens over the date scene
    public class PlaySceneMenuUI { }
    public class GratherWheelUI { }
    public class DialogueOptionUI
    {
        public List<DialogueData> _options;
        public void Init(List<DialogueData> options) => _options = options;
    }

    public partial class TakaneTheaterDate
    {
        public List<DialogueData> _dialogueDatas;
    }

    // The services the theater date runs on, all shown on the date scene (DateSceneUI)
    public static class Game
    {
        public class UIService
        {
            public readonly List<object> _opened = new();

            /// <summary>
            /// Closing only empties the list, so the returned task is already complete.
            /// </summary>
            public UniTask CloseAllPopupUI()
            {
                _opened.Clear();
                return UniTask.CompletedTask;
            }

            public void ClosePopupUI<T>() => _opened.RemoveAll(ui => ui is T);

            /// <summary>
            /// Each call creates and adds a new T, so opening the same type twice leaves two
            /// entries, and one ClosePopupUI&lt;T&gt; removes both.
            /// </summary>
            public UniTask<T> OpenUI<T>(TransitionStyle style) where T : new()
            {
                var ui = new T();
                _opened.Add(ui);
                return UniTask.FromResult(ui);
            }
        }

        public class AudioService
        {
            public UniTask PlayMusic(AudioClip clip) => clip != null && SoundManager.Instance != null ? SoundManager.Instance.PlayBGM(clip) : UniTask.CompletedTask;
        }

        public class ScreenEffectService
        {
            public UniTask BlackFadeOut(float seconds) => Fade(seconds, "");
            public UniTask BlackFadeIn(float seconds) => Fade(seconds, Obmelia.PlayEffect.CommonPicturesID.BlackScreen.ToString());
            public UniTask FadeVisible(float seconds) => Fade(seconds, "");
            public UniTask CameraTransition(string focus)
            {
                DateSceneUI.Instance._backgroundText.text = focus;
                return UniTask.CompletedTask;
            }

            /// <summary>
            /// Seconds are turned into whole milliseconds by truncation, so 0.75 gives 750 and
            /// 0.0004 gives 0. The panel is switched on before the wait starts.
            /// </summary>
            static async UniTask Fade(float seconds, string picture)
            {
                DateSceneUI.Instance._panel.SetActive(true);
                DateSceneUI.Instance._pictureText.text = picture;
                await UniTask.Delay((int)(seconds * 1000));
            }
        }

        public class DialogueService
        {
            public async UniTask Dialogue(List<DialogueData> datas)
            {
                // Lines play strictly in order: the next character change starts only after the
                // previous Say has finished.
                foreach (var data in datas)
                {
                    await CharacterSpineManager.ChangeCharacter(CharacterPosition.Center_Back, data.Character, 0, data.Emotion);
                    await DateSceneUI.Instance.Say(data.Character.ToString(), data.Dialog);
                }
            }

            public void Close() => DateSceneUI.Instance._dialogText.text = "";
        }

        public class Services
        {
            public readonly UIService UIManager = new();
            public readonly AudioService AudioManager = new();
            public readonly ScreenEffectService ScreenEffectManager = new();
            public readonly DialogueService DialogueManager = new();
        }

        public static readonly Services Manager = new();
    }
}
