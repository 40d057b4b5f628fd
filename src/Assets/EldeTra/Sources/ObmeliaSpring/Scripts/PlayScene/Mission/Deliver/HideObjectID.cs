namespace Obmelia.PlayScene.Mission.Deliver
{
    // Objects of a spot that can be taken away (hidden)
    public enum HideObjectID
    {
        WoodFox,
    }
}
