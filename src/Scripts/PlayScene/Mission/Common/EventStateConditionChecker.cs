namespace Obmelia.PlayScene.UI
{
    // When an event with its own lines ends: after the last line (ListOverData)
    public enum EventStateConditionChecker { ListOverData }
}
