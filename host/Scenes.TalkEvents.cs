/*
 * Builds one dialogue view under a TalkEvents object on the canvas and shares it among the
 * heroines' talk events. The panel holding the text and the answer buttons starts hidden.
 */
using GPM.DialogueView;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Presentation.Dialogue.Data.Asami.Talk;
using Obmelia.PlayScene.Presentation.Dialogue.Data.Mio.Talk;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The old-style heroine talks (TalkEventBase): the dialogue root with its answer buttons under Canvas/TalkEvents/Dialogue,
    // and one talk per heroine, played from her bubble's menu (Heroine.OpenInteraction)
    public static partial class Scenes
    {
        static partial void BuildTalkEvents(PlayParts parts)
        {
            var talks = Go(parts.Canvas, "TalkEvents").transform;
            var root = Add<Env.Game.View.Dialogue.DialogueRoot>(talks, "Dialogue");
            var view = root.gameObject.AddComponent<DialogueViewModel>();
            root._rawImage = root.gameObject.AddComponent<Image>();
            root._panel = Go(root.transform, "Panel");
            root._text = Label(root._panel.transform, "Text", "");
            // The button count comes from the static DialogueViewModel.Answers array, one button
            // per entry, named Answer1 onward, each with an empty label.
            root._answers = new Button[DialogueViewModel.Answers.Length];
            for (int i = 0; i < root._answers.Length; i++)
            {
                root._answers[i] = Add<Button>(root._panel.transform, "Answer" + (i + 1));
                Label(root._answers[i].transform, "Label", "");
            }
            root._panel.SetActive(false);

            // All three talks get the same view object, so they draw into the same dialogue root.
            Talk(Add<AsamiTalkEvent1>(talks, "AsamiTalkEvent1"), EventID.AsamiTalkEvent1, view, "AsamiTalk");
            Talk(Add<MioTalkEvent1>(talks, "MioTalkEvent1"), EventID.MioTalkEvent1, view, "MioTalk");
            Talk(Add<TakaneTalkEvent1>(talks, "TakaneTalkEvent1"), EventID.TakaneTalkEvent1, view, "TakaneTalk");
        }

        /// <summary>
        /// Sets the talk's ID, the shared view and an AudioClip object named by bgm; the three
        /// calls above differ only in those values.
        /// </summary>
        static void Talk(TalkEventBase talk, EventID id, DialogueViewModel view, string bgm)
        {
            talk.EventID = id;
            talk._dialogueView = view;
            talk._bgm = new AudioClip { name = bgm };
        }
    }
}
