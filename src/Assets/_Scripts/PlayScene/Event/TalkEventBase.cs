/*
 * Base for character talk events. CanSet asks the character service whether the character is
 * listening, and Play branches to a game or gallery path. Both paths play an optional BGM, open a
 * dialogue built from the subclass's closing lines and narration, and wait for one choice. In
 * game, the choice's favor and vitality are applied to the character and the talk is saved as
 * complete; in the gallery only UI interaction is restored. Activate, Deactivate, CanSet and Play
 * are sealed, so subclasses only supply data.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using Dordezo;
using DG.Tweening;

namespace Obmelia.PlayScene.Event
{
    public abstract class TalkEventBase : MonoBehaviourEventBase
    {
        [SerializeField] public AudioClip _bgm;
        public abstract CharacterID CharacterID { get; }
        public abstract string Narration { get; }
        public abstract List<DialogueData> EndDialogueDatas { get; }
        public string HalfBody => CharacterSpotView.HalfBodyAddress(CharacterID);

        // 再生可能であるかを取得
        public sealed override bool CanSet
        {
            get
            {
                return Vertex.CharacterService.Current.IsListening(CharacterID);
            }
        }

        public sealed override bool Activate()
        {
            if (!base.Activate())
                return false;

            return true;
        }

        public sealed override bool Deactivate()
        {
            if (!base.Deactivate())
                return false;

            return true;
        }

        public sealed override async UniTask Play(bool isGallery)
        {
            if (isGallery)
                await PlayAtGallery();
            else
                await PlayAtGame();
        }

        public const int BaseIncreaseFavor = 1;
        /// <summary>
        /// Positive favor gets BaseIncreaseFavor added: a choice favor of 3 gives 4, 0 gives 0 and
        /// -2 stays -2.
        /// </summary>
        public int IncreaseFavor => _dialogueView.CurrentChoice.Favor + (_dialogueView.CurrentChoice.Favor > 0 ? BaseIncreaseFavor : 0);


        public const int BaseIncreaseVitality = 0;
        /// <summary>
        /// With BaseIncreaseVitality at 0 the result equals the choice value either way, so 5 gives
        /// 5.
        /// </summary>
        public int IncreaseVitalityAmount => _dialogueView.CurrentChoice.Vitarity + (_dialogueView.CurrentChoice.Vitarity > 0 ? BaseIncreaseVitality : 0);

        // ----------------------------

        // ゲームで再生
        async UniTask PlayAtGame()
        {
            Env.Game.Event.AddEvent(this);

            await UniTask.Yield();
            _dialogueView.SetRawImageRaycast(true);
            // BGM再生
            if (_bgm != null)
            {
                Env.Game.Bgm.Play(_bgm, forceFade: true);
            }


            await UniTask.Yield();
            await OpenDialogue();

            await UniTask.Yield();



            // The body always ends in break, so it runs once.
            while (true)
            {
                // Waits 300 ms on unscaled time before asking for a choice.
                await UniTask.Delay(System.TimeSpan.FromMilliseconds(300), ignoreTimeScale: true);
                await UniTask.Yield();


                var dialogueViewModel = _dialogueView.GetComponent<GPM.DialogueView.DialogueViewModel>();
                GPM.DialogueView.IChoice choice = await dialogueViewModel.WaitForChoice();


                await _dialogueView.Close();
                await UniTask.Yield();

                // Completion is saved before favor and vitality are applied; both amounts read
                // _dialogueView.CurrentChoice after the wait has resolved.
                Env.Save.EventSave.CompleteTalkEvent(EventID);

                await CharacterSortCommands.RemoveSitAtTable(Vertex.Characters.CharacterIDFromCharacterID(CharacterID));
                await Env.Game.Character.SetFavor(CharacterID, IncreaseFavor);
                await Env.Game.Character.AddVitarity(CharacterID, IncreaseVitalityAmount);

                await Env.Game.MessageWindow.SetActive(false);
                Vertex.CategoryController.CurrentCategoryScroll.SetPlayerInteractive(true);

                break;


            }
        }

        // ギャラリーで再生
        async UniTask PlayAtGallery()
        {
            GPM.Perspective.View.Category.Base temp = Vertex.View.Category.UICategoryRoot.Instance._taskPlaceRank.gameObject.GetComponent<GPM.Perspective.View.Category.Base>();

            // Returns at once when the task panel is already non-interactive, so a second gallery
            // replay cannot start over a running one.
            if (temp.IsInteractive == false)
                return;
            temp.SetInteractive(false);
            Vertex.CategoryController.CurrentCategoryScroll.SetPlayerInteractive(false);
            await UniTask.Yield();
            _dialogueView.SetRawImageRaycast(true);

            // BGM再生
            if (_bgm != null)
            {
                Env.Game.Bgm.Play(_bgm, forceFade: true);
            }

            await UniTask.Yield();
            await OpenDialogue();
            await UniTask.Yield();


            while (true)
            {

                var dialogueViewModel = _dialogueView.GetComponent<GPM.DialogueView.DialogueViewModel>();
                GPM.DialogueView.IChoice choice = await dialogueViewModel.WaitForChoice();

                await _dialogueView.Close();
                await UniTask.Yield();

                // Interaction is restored only after the dialogue and the sort window have closed.
                Env.Game.View.Sort.SortWindow.Instance.Close();


                temp.SetInteractive(true);
                Vertex.CategoryController.CurrentCategoryScroll.SetPlayerInteractive(true);

                break;
            }
        }

        // リザルトメッセージ表示
        public override async UniTask<bool> Complete()
        {
            // セーブ
            Env.Save.EventSave.CompleteTalkEvent(EventID);

            return true;
        }
        public async UniTask nmu()
        {
           
        }
        public async UniTask OpenDialogue()
        {

            // A null EndDialogueDatas becomes an empty array; narration is a single entry with
            // CharacterID.None and the half-body address.
            DialogueData[] endDialogues = EndDialogueDatas?.ToArray() ?? new DialogueData[0];
            DialogueData[] narrationData = new DialogueData[]
           {
              new DialogueData(Narration,CharacterID.None ,HalfBody)
           };
            // The title logo drops 750 units and then fades out, each over 0.7 s and awaited in
            // turn, before the dialogue is bound. _dialogueView is assigned here and opened last.
            await Env.Game.View.Title.TitleLogoDownAnim.DOLocalMoveY(-750,0.7f).SetEase(Ease.OutSine);
            await Env.Game.View.Title.TitleLogoRootCanvasGroup.DOFade(0,0.7f);

            _dialogueView = Env.Game.View.Dialogue.DialogueRoot.Instance.GetComponent<GPM.DialogueView.DialogueViewModel>().Bind(endDialogues, narrationData);
            
            
            await _dialogueView.Open();
        }
        /// <summary>
        /// Static reset: stops BGM and plays BGM_park_day in Cut state, then moves the playground
        /// to y -1144.996. It closes the all-black fade, starts the initial playground cut with 3,
        /// waits a frame, then opens the fade and returns to Default.
        /// </summary>
        public static async UniTask nmw()
        {
                Env.Game.BgmPlayer.InstantStop();
                Env.Game.Cut.SetCutState(CutState.Cut);


                Env.Game.Bgm.Play(Env.BgmParam.BgmID.BGM_park_day, true);
            
            Env.Game.View.Playground.PlaygroundContainer.Instance.Move(new Vector3(0, -1144.996f, 0));

            Env.Game.View.PlayScene.AllFadeBlack.Instance.Close();
            Env.Game.Cut.CutInitialPlayground.InitialPlayground(3f);

            await UniTask.Yield();
            Env.Game.View.PlayScene.AllFadeBlack.Instance.Open();
            Env.Game.Cut.SetCutState(CutState.Default);

        }
        public void ShowNotifyGroup()
        {
            Env.Game.View.PlayScene.NotifyGroup.Instance.IsShown = true;
        }
    }
}
