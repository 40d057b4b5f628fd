using System;

namespace Obmelia.PlayScene.Hotel
{
    // A hotel happening the back-room objects watch: the clear of one mini-game, heard on the game's observer bus;
    // handlers of objects destroyed since are skipped
    public class HotelEvent
    {
        public readonly MiniGameID _miniGameID;

        public HotelEvent(MiniGameID miniGameID) => _miniGameID = miniGameID;

        public void Subscribe(Action<MiniGameID> action) => Subscribe(action.Target, action);

        public void Subscribe(Action action) => Subscribe(action.Target, _ => action());

        void Subscribe(object owner, Action<MiniGameID> action) =>
            Observer.Subscribe(MiniGameEvent.Complete, (MiniGameID id) =>
            {
                if (id != _miniGameID || owner is UnityEngine.Object unityObject && unityObject == null) return;
                action(id);
            });
    }
}
