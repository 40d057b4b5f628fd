namespace Obmelia.PlayScene
{
    // Gift and Story are the convenience store's 2nd and 3rd tabs (its story items sit at tab index 2)
    public enum TabID
    {
        Buy, Gift, Story, TV, TVBroken,
    }
}
