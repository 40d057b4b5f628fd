/*
 * Runs a scripted theater date with Takane. Play closes all popups, starts _bgm, runs a one-second
 * fade, pauses for one second and plays the twenty-line main dialogue. ReturnToLive then fades,
 * closes the menu and dialogue and moves the camera to PlayManager.CameraFocusLive, after which
 * the screen is faded visible, the wheel and dialogue-option UIs open, and after another second
 * the six-line closing dialogue plays. Every step is awaited, so each begins only when the
 * previous task completes; the main dialogue list is cached after its first build, while the
 * closing list is rebuilt on each read.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// 高音剧场约会
    /// </summary>
    public partial class TakaneTheaterDate : MonoBehaviourDateBase
    {
        /// <summary>
        /// 约会BGM
        /// </summary>
        [SerializeField]
        public AudioClip _bgm;
        /// <inheritdoc cref="DateBase.DateCharacter"/>
        public override CharacterID DateCharacter => CharacterID.Takane;
        /// <inheritdoc cref="DateBase.AskPopupMessage"/>
        public override string AskPopupMessage => Obmelia.Extensions.SetLanguageValue(this,zh: "剧场将会开门", en: "The theater will open");
        /// <inheritdoc cref="DateBase.DialogueDatas"/>
        public override List<DialogueData> DialogueDatas => _dialogueDatas ?? (_dialogueDatas = new List<DialogueData>()
        {
            new DialogueData
            {
                // The DialogueDatas getter fills _dialogueDatas on its first read and returns that
                // same list afterwards, so SetLanguageValue runs for these twenty entries only
                // once and their text stays as chosen at that point. Each entry passes Chinese and
                // English text to SetLanguageValue; the Japanese text in the trailing comments is
                // not read by the code. Only this entry and the tenth set nextTime, both to 2, and
                // the others leave it unset.
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Normal_1,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "哪，灯是关着的。", en: "Hey, the lights is off."),// 日文："ねえ、灯りが消えている。"
                nextTime = 2,
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "一定会有惊喜。", en: "There must be a surprise."),// 日文："きっとまた、サプライズがあるよ。"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "嗯……", en: "Oh"),//日文："うんっ……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "起身呢……", en: "is up..."),//"おきてる……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "这姿势……", en: "This pose..."),//日文："この格好……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Normal_2,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "脱下……", en: "off..."),//日文："脱いで……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Normal_3,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "负重训练？", en: "Weight training?"),// 日文："加重トレーニングなのでありますか？"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Angry,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "别看……！", en: "Don't look...!"),// 日文："見てはいけませんっ……!"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "哎呀……", en: "Oh no……"),//日文："あの、わたし……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Cry,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "不行，不能看……", en: "No, don't look..."),//"だめです、見ないでください……"
                nextTime = 2,
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "这、这样吗？", en: "Is like this?")//日文："こ、このような感じでしょうか……？"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.CloseEyes,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "我、我想到去拿毛巾……", en: "I, I thought getting a towel..")//日文："あの、わたし……タオルを取ってまいります……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "赖床、吗……", en: "Huh, is that so...")//日文："寝坊ですね……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Normal_1,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "已经为时过晚。", en: "But imposible.")//日文："もう遅いですよ。"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Angry,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "已经、不行了……", en: "It's too late....")//日文："もう、だめ……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.CloseEyes,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "等等，请等一下。", en: "Wait, wait a minute.")//日文："えっ、ままってください……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "如果你感到伤心的话，我会奉陪的。", en: "I'll listen if you feel sad.")//日文："悲しいのでしたらお付き合いしますよ。"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "周围、周围还是明亮一点的时候……", en: "The surroundings, it should a bit brighter...")//日文："周り、周りがもっと明るい方が……"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Normal_2,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "想被治愈吗？", en: "Want to be healed?")//日文："癒してくださりますか？"
            },
                    
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "在那里，让我清楚地告诉你……！", en: "Right there, let me tell you clearly...!")//日文："あそこで、はっきり言ってもらいますから……!"
            },
        });
        /// <summary>
        /// Unlike DialogueDatas, this getter has no cache: every read builds a new six-entry list
        /// and calls SetLanguageValue again. Play reads it once, at the very end, after the wheel
        /// and dialogue-option UIs have opened.
        /// </summary>
        public List<DialogueData> EndDialogueDatas => new List<DialogueData>()
        {
            new DialogueData
            {
                // Of the six closing entries, this first one sets nextTime to 1 and the fourth and
                // fifth set it to 2; the second, third and sixth leave it unset.
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "脑子一片空白…… ", en: "I'm confused..."),//日文："頭の中が真っ白になってしまいました…… "
                nextTime = 1,
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "制作人先生，这样的约会是认真的吗？", en: "Producer, is this date seriously?"),//日文："プロデューサーさん、こんなデートというのが本当ですか？"
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Embarrassed,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "这是怎么回事……", en: "What is this...")//日文："一体何が起てたのでしょう……"
            },

            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Normal_1,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "所以，我本来想回去的……", en: "So...I thought I went back.."),//日文："そう今日は、もう戻るつもりでしたのに……"
                nextTime = 2,
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.CloseEyes,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "制作人先生， ", en: "Producer."),//日文："プロデューサーさん、 "
                nextTime = 2,
            },
            new DialogueData
            {
                characterID = CharacterID.Takane,
                dialogueEmotion = DialogueEmotion.Happy,
                dialogue = Obmelia.Extensions.SetLanguageValue(this,zh: "我发现了，只要和你在一起，我的生活就不会感到无聊。", en: "I found, as long our lives are together, won't get bored."),//日文："私は気付いたんです。あなたと一緒にいると、退屈しないということに。"
            }
        };
        /// <summary>
        /// These override the base class's gold and favor values for this date, setting both to 50.
        /// </summary>
        public override int NeedGold => 50;
        public override int IncreaseFavor => 50;
        /// <inheritdoc cref="DateBase.Play"/>
        public override async UniTask Play()
        {
            // Popups are closed before the music and fade start; PlaySceneMenuUI is closed
            // separately later, in ReturnToLive, after that method's fade has completed.
            await Game.Manager.UIManager.CloseAllPopupUI();
            await Game.Manager.AudioManager.PlayMusic(_bgm);
            await Game.Manager.ScreenEffectManager.BlackFadeOut(1f);
            // UniTask.Delay counts milliseconds, so this is a one-second pause after the fade; the
            // dialogue is awaited, so the return sequence below starts only when the Dialogue task
            // completes.
            await UniTask.Delay(1000);
            await Game.Manager.DialogueManager.Dialogue(DialogueDatas);

            // 返回摩天轮界面(寝室)
            {
                // ReturnToLive completes its fade, the closes and the camera move before
                // FadeVisible runs, so the camera change finishes before the screen is faded
                // visible.
                await ReturnToLive();
                await Game.Manager.ScreenEffectManager.FadeVisible(1f);
                
                // OpenGratherWheel returns only after both the wheel UI and the option UI have
                // finished opening; the one-second pause and the closing dialogue follow after
                // that.
                await OpenGratherWheel();
                await UniTask.Delay(1000);
                await Game.Manager.DialogueManager.Dialogue(EndDialogueDatas);
            }
        }
        
        /// <summary>
        /// The fade is awaited first, then PlaySceneMenuUI and the dialogue view are closed with
        /// plain synchronous calls, and the camera transition to CameraFocusLive is awaited last.
        /// Callers such as Play rely on this method returning only after that transition task has
        /// completed.
        /// </summary>
        public async UniTask ReturnToLive()
        {
            await Game.Manager.ScreenEffectManager.BlackFadeIn(1f);
            Game.Manager.UIManager.ClosePopupUI<PlaySceneMenuUI>();
            Game.Manager.DialogueManager.Close();
            await Game.Manager.ScreenEffectManager.CameraTransition(PlayManager.CameraFocusLive);
        }

        /// <summary>
        /// The wheel UI is opened with FromCurrentToMasked and awaited before OpenDialogueOption
        /// opens its own UI with FromMaskedToMasked, so the two always open in that order.
        /// </summary>
        public async UniTask OpenGratherWheel()
        {
            var gratherWheelUI = await Game.Manager.UIManager.OpenUI<GratherWheelUI>(TransitionStyle.FromCurrentToMasked);
            await OpenDialogueOption();
        }
        /// <summary>
        /// This is static, so it can be called without a date instance; it waits for
        /// DialogueOptionUI to open and then initialises the returned instance with null.
        /// </summary>
        public static async UniTask OpenDialogueOption()
        {
            var ui = await Game.Manager.UIManager.OpenUI<DialogueOptionUI>(TransitionStyle.FromMaskedToMasked);
            ui.Init(null);
        }
    }
}
