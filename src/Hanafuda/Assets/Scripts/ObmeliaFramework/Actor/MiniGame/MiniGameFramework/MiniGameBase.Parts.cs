using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame
{
    // The manager's side of a mini-game: its point, the end signals the games send, and the scene services Clear/Fail use
    public abstract partial class MiniGameBase
    {
        [SerializeField] public MiniGameID _point;
        public bool _isReserve;

        // Where the pointer last hit (kill effects are placed there)
        public Vector3 LastPointerPosition { get; set; }

        public bool IsReserve { get => _isReserve; set => _isReserve = value; }
        public bool IsClear { get => _isClear; set => _isClear = value; }
        public bool IsActiveMiniGame => gameObject.activeInHierarchy && Interactable && !_isEnd;
        public MiniGameBase _miniGameComponent => this;
        public MiniGameOwnerScene OwnerScene => MiniGameOwnerScene.Instance;

        public void Init() => Init(_point);
        public MiniGameID GetMiniGamePoint() => _point;
        public string GetMiniGameName() => Name;

        // A fail logic (e.g. the time limit) ends the game as failed
        UniTask IMiniGame.Fail()
        {
            EndMiniGame(false);
            return UniTask.CompletedTask;
        }

        // Puts the game's pieces back before a new play
        public virtual void ResetForPlay() { }

        // A line of the mini-game in the current language (the key is the source text)
        public string GetText(string key) => LocalizeManager.LocalizeText(key);

        public void PlayAudioTouch(AudioClip clip) => AudioManager.Instance.PlaySE(clip);

        // Called by the games when their goal is met (or when they end by themselves)
        public void ClearMiniGame() => EndMiniGame(true);

        public UniTask Complete()
        {
            ClearMiniGame();
            return UniTask.CompletedTask;
        }

        // Ends the round: cleared unless the player died in it
        public void EndMiniGame() => EndMiniGame(_dieCount == 0);

        public void SetMiniGameFailure() => EndMiniGame(false);

        public void EndMiniGame(bool isClear)
        {
            if (_isEnd) return;
            _isClear = isClear;
            _isEnd = true;
            Interactable = false;
        }
    }

    // The services Clear/Fail use: sound effects and the result message
    public class MiniGameOwnerScene
    {
        public static MiniGameOwnerScene Instance { get; } = new();

        public readonly SoundPlayer TabManager = new();
        public readonly MessageReader RoughName = new();

        public class SoundPlayer
        {
            public void PlayAudioNoneCriSource(SEID seID, AudioHandler handler) => AudioManager.Instance.PlaySFX(seID);
        }

        // Shows a message on the mini-game message panel for a moment
        public class MessageReader
        {
            public async UniTask ProgressMessageReading(string text)
            {
                var manager = MiniGameManager.Instance;
                if (manager == null || manager._messagePanel == null) return;
                manager._messageText.text = text;
                manager._messagePanel.SetActive(true);
                await UniTask.Delay(TimeSpan.FromSeconds(1.5f));
                manager._messagePanel.SetActive(false);
            }
        }
    }
}
