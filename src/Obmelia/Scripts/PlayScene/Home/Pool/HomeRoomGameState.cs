using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home
{
    // The home rooms' game state: their talk popups, and the mini-game a room asks the player to do before a change.
    public class HomeRoomGameState
    {
        // Set while the toilet's pool machine is sealed.
        public static bool FlagSPTakaMapKun;

        public static readonly Dictionary<RoomID, MiniGameID> RoomMiniGames = new()
        {
            { RoomID.TakaneRoom, MiniGameID.TakaneRoom_HangFrame },
        };

        public async UniTask<bool> PopupImageText(string text, string speaker)
        {
            if (CommonUIManager.Instance == null) return false;
            await DialogueManager.TalkAreaDialogue(new DialogueData(speaker, text));
            return true;
        }

        // The line is said, then the current room's mini-game is played; true when it was cleared.
        public async UniTask<bool> TalkPreConfirmationPopup(string text, string speaker)
        {
            var room = HomeManager.Instance.Home != null ? HomeManager.Instance.Home.CurrentRoom : RoomID.None;
            if (!RoomMiniGames.TryGetValue(room, out var miniGameID) || MiniGameManager.Instance == null || MiniGameManager.Instance.IsPlaying) return false;
            if (!await PopupImageText(text, speaker)) return false;
            return await MiniGameManager.Instance.StartMiniGame(miniGameID);
        }
    }
}
