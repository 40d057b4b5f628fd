/*
 * Drives a talk's dialogue panel through the DialogueRoot on the same object. Bind stores the
 * lines and narration and clears the last choice. Open shows the narration and wires one button
 * per answer, and a click goes to Choose, which keeps the first answer and swaps in the lines.
 * WaitForChoice then resolves with that answer, and Close hides the panel and stops raw image
 * raycasts. Call Bind before WaitForChoice, since a choice left from an earlier talk ends the wait
 * at once.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene;
using UnityEngine;

namespace GPM.DialogueView
{
    // A talk's dialogue beside its view: the narration asks, the player picks an answer, the heroine's closing lines follow
    public class DialogueViewModel : MonoBehaviour
    {
        // warm, light and curt answers: a warmer answer pleases her more and tires the player more
        public static readonly DialogueChoice[] Answers =
        {
            new("Talk.Answer.Warm", 2, -2),
            new("Talk.Answer.Light", 1, -1),
            new("Talk.Answer.Curt", 0, 0),
        };

        public DialogueData[] _lines;
        public DialogueData[] _narration;
        public IChoice CurrentChoice { get; private set; }

        /// <summary>
        /// This is fetched with GetComponent on every access, so the DialogueRoot must sit on this
        /// object.
        /// </summary>
        Env.Game.View.Dialogue.DialogueRoot Root => GetComponent<Env.Game.View.Dialogue.DialogueRoot>();

        public DialogueViewModel Bind(DialogueData[] lines, DialogueData[] narration)
        {
            _lines = lines;
            _narration = narration;
            CurrentChoice = null;
            return this;
        }

        public UniTask Open()
        {
            var root = Root;
            root._panel.SetActive(true);
            root._text.text = Join(_narration);
            for (int i = 0; i < root._answers.Length; i++)
            {
                var button = root._answers[i];
                // Buttons past the three answers are hidden; with fewer buttons than answers, the
                // extra answers get no button.
                button.gameObject.SetActive(i < Answers.Length);
                if (i >= Answers.Length) continue;
                // A fresh local on each pass, so each button's lambda keeps its own answer rather
                // than the shared loop index.
                var answer = Answers[i];
                button.GetComponentInChildren<UnityEngine.UI.Text>(true).text = LocalizeManager.LocalizeText(answer.Text);
                // The listeners are cleared first so that reopening does not stack calls to
                // Choose.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => Choose(answer));
            }
            return UniTask.CompletedTask;
        }

        // the answer is taken once; the heroine's closing lines replace the question
        public void Choose(IChoice choice)
        {
            if (CurrentChoice != null) return;
            CurrentChoice = choice;
            foreach (var button in Root._answers) button.gameObject.SetActive(false);
            Root._text.text = Join(_lines);
        }

        public async UniTask<IChoice> WaitForChoice()
        {
            await UniTask.WaitUntil(() => CurrentChoice != null);
            return CurrentChoice;
        }

        public UniTask Close()
        {
            Root._panel.SetActive(false);
            SetRawImageRaycast(false);
            return UniTask.CompletedTask;
        }

        public void SetRawImageRaycast(bool on) => Root._rawImage.raycastTarget = on;

        /// <summary>
        /// Lines with null or empty text are skipped; for example, three lines with one blank
        /// become two localized texts joined by a newline.
        /// </summary>
        static string Join(DialogueData[] lines) =>
            lines == null ? string.Empty : string.Join("\n", lines.Where(l => !string.IsNullOrEmpty(l.Text)).Select(l => LocalizeManager.LocalizeText(l.Text)));
    }
}
