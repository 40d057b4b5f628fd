using UnityEngine;

namespace Obmelia.PlayScene
{
    // Subscribe phase: registers on the observables of other managers.
    public interface ISubscriber
    {
        void SubscribeObserver();
    }

    // Called when the time of day changes; objects that also reset each day override RefreshDaily.
    public interface ITimelyRefresh
    {
        void RefreshTimely();

        void RefreshDaily() { }
    }

    public interface IDailyRefresh
    {
        void RefreshDaily();
    }

    public interface ITimelyProcess
    {
        void TimelyProcess();
    }

    public interface IDailyProcess
    {
        void DailyProcess();
    }

    public interface IShowable
    {
        void Show();
        void Hide();
    }

    // Re-evaluates the part; true when it is done (e.g. a mini-game whose goal is all met).
    public interface IRefreshable
    {
        bool Refresh();
    }

    public interface IHaveEnterCondition
    {
        bool CanEnter();
        string CannotEnterReason();
    }

    public interface IShiningObject
    {
        ShiningObjectData Data { get; }

        SpotID SpotID => Data.SpotID;
        int Sector => Data.SectorID;
        int UniqueID => Data.ShiningObjectID;
        bool IsAlive => this is Component component && component != null && component.gameObject.activeInHierarchy;
        Transform GetRectTransform => (this as Component)?.transform;
    }
}

namespace Obmelia.PlayScene.Shrine.MainSector
{
    // An NPC of the shrine that plays an idle animation when it can; PlayAnimation returns its length in seconds.
    public interface IAnimationNPC
    {
        bool CanPlayAnimation { get; }
        float PlayAnimation();
    }
}
