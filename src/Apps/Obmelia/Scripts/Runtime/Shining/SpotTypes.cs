using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // Something the player goes into and out of (a map, a spot, a sector).
    public interface IEnterable
    {
        UniTask<bool> Enter();
        UniTask<bool> Exit();
    }

    // A part of a spot with its own numbered states (clean, dirty, unlocked ...).
    public interface ISector
    {
        int GetSectorState(int stateID);
        bool SetSectorState(int stateID, int value);
    }

    public interface IInteractable
    {
        bool Interactable { get; set; }
    }

    public interface IHaveExitCondition
    {
        bool CanExit();
        string CannotExitReason();
    }

    // The rooms (sectors) of the home-like spots.
    public enum RoomID
    {
        None, LivingRoom, Kitchen, BathRoom, Toilet, PlayerRoom, AsamiRoom, TakaneRoom, SecondFloor, MioRoom, Obmelia,
    }

    // Which sprite set a switching object shows (e.g. a light on or off).
    public enum FadeSwitchID
    {
        Off, On,
    }
}
