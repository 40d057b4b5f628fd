/*
 * In an Enum-keyed table such as EventManager's, these keys never match EventManager.EventKey
 * values of equal number, since boxed enums also compare by type.
 */
namespace Obmelia.PlayScene
{
    // Keys of the global observer messages.
    public enum EventKey
    {
        GlobalShake,
        CloudSeed,
        BeachFishingSectorClear,
        SkillLevelUpgradeSuccess,
        OnCompletedMiniGame,
        OnCompletedGamewMinuteCount,
        OnEnterActiveEvent,
        OnExitActiveEvent,
        OnShowAllGuestsRoomVFXCompleted,
        OnHideAllGuestsRoomVFXCompleted,
    }
}
