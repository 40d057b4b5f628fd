using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Home.LivingRoom;
using Obmelia.PlayScene.MiniGame;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // Plays one mini-game: Ready -> Play (until the game ends) -> Clear or Fail -> End; a clear is saved and announced
    public partial class MiniGameManager : ISubscriber
    {
        [SerializeField] public GameObject _messagePanel;
        [SerializeField] public Text _messageText;
        [SerializeField] public MiniGameResultUI _resultUI;

        // Clears, by mini-game (KitchenTable, Sink, Basin ... switch their object back to normal)
        public static readonly MiniGamePublisher Publisher = new();
        // Mini-games made available again (their object turns dirty), by mini-game
        public static readonly MiniGameKeyedObserver _observer = new();

        public event Action<MiniGameID> OnMiniGameEnd;

        public void SubscribeObserver() =>
            _onMiniGameAvailableChange.Subscribe(id => { if (IsAvailable(id)) _observer.Notify(id); });

        public bool IsPlaying => _playingMiniGame != MiniGameID.None;

        public bool IsPassing(MiniGameID miniGameID) =>
            DataManager.Instance.UserData.MiniGameDatas.TryGetValue(miniGameID, out var dto) && dto.IsComplete;

        public async UniTask<bool> StartMiniGame(MiniGameID miniGameID)
        {
            if (IsPlaying || _miniGames == null || !_miniGames.TryGetValue(miniGameID, out var miniGame) || miniGame is not MiniGameBase game)
                return false;

            _playingMiniGame = miniGameID;
            _miniGameCancellationTokenSource = new CancellationTokenSource();
            game._isEnd = false;
            game._isClear = false;
            game._dieCount = 0;
            game.ResetForPlay();
            // the mini-game is reached: from now on it can be set in house (or hotel) work
            if (!IsAvailable(miniGameID)) SetAvailable(miniGameID, true);
            if (game._guideText != null) game._guideText.text = game.GuideText;
            // some games play their whole round inside Ready: the fail logics (time limit) run beside it
            game.Ready().Forget();

            var failLogics = game._failLogics ?? Array.Empty<MiniGameFailLogicBase>();
            foreach (var failLogic in failLogics)
            {
                failLogic.Init(game);
                failLogic.ResetState();
                failLogic.StartCheckFail();
            }

            bool isClear;
            try { isClear = await game.Play(_miniGameCancellationTokenSource.Token); }
            catch (OperationCanceledException) { isClear = false; }
            foreach (var failLogic in failLogics) failLogic.EndCheckFail();

            if (isClear)
            {
                await game.Clear();
                if (_resultUI != null) await _resultUI.ShowClear();
            }
            else
            {
                await game.Fail();
                if (_resultUI != null) await _resultUI.ShowFail();
            }
            await game.End();
            if (_resultUI != null) _resultUI.Init();

            _playingMiniGame = MiniGameID.None;
            if (isClear)
            {
                _onMiniGameClear.OnNext(miniGameID);
                Publisher.OnMiniGameClearedEvent.OnNext(miniGameID);
                Observer.Publish(MiniGameEvent.Complete, miniGameID);
            }
            OnMiniGameEnd?.Invoke(miniGameID);
            return isClear;
        }

        public UniTask<bool> EnterMiniGame(MiniGameID miniGameID) => StartMiniGame(miniGameID);

        // A mini-game with its talk: the start line, the game, then the success or fail line
        public static async UniTask<bool> MiniGameLevel(MiniGameID miniGameID, GeneralStartDialog startDialog = null,
            GeneralSuccessDialog successDialog = null, GeneralFailDialog failDialog = null)
        {
            if (startDialog != null) await Talk(startDialog.Text());
            var isClear = await Instance.StartMiniGame(miniGameID);
            var endDialog = isClear ? successDialog?.Text : failDialog?.Text;
            if (endDialog != null) await Talk(endDialog());
            return isClear;
        }

        static async UniTask Talk(string text) =>
            await DialogueManager.TalkAreaDialogue(new DialogueData(DataManager.Account.UserName, text));

        public class MiniGamePublisher
        {
            public readonly Observable<MiniGameID> OnMiniGameClearedEvent = new();
        }

        public class MiniGameKeyedObserver
        {
            public readonly Dictionary<MiniGameID, List<Action<MiniGameID>>> _actions = new();

            public void Subscribe(MiniGameID miniGameID, Action<MiniGameID> action)
            {
                if (!_actions.TryGetValue(miniGameID, out var list)) _actions[miniGameID] = list = new();
                list.Add(action);
            }

            public void Notify(MiniGameID miniGameID)
            {
                if (_actions.TryGetValue(miniGameID, out var list))
                    foreach (var action in list.ToArray()) action(miniGameID);
            }
        }
    }
}

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // The lines said before and after a mini-game (evaluated when said, so they follow the time of day)
    public class GeneralStartDialog
    {
        public readonly Func<string> Text;
        public GeneralStartDialog(Func<string> text) => Text = text;
    }

    public class GeneralSuccessDialog
    {
        public readonly Func<string> Text;
        public GeneralSuccessDialog(Func<string> text) => Text = text;
    }

    public class GeneralFailDialog
    {
        public readonly Func<string> Text;
        public GeneralFailDialog(Func<string> text) => Text = text;
    }
}
