namespace Obmelia.PlayScene.Shrine.MainSector
{
    // The ring Yoshiko makes at the shrine and the materials it takes, as this game's items
    public static class Item
    {
        public static class ID
        {
            public const ItemID Srn1 = ItemID.TakaneRing;
            public const ItemID Mat01 = ItemID.SpecialStoneA, Mat02 = ItemID.SpecialStoneB, Mat03 = ItemID.SpecialStoneC, Mat04 = ItemID.SpecialStoneD;
            public const ItemID Mat05 = ItemID.SpecialStoneE, Mat06 = ItemID.GoldBeads, Mat07 = ItemID.RedOrb;
        }
    }
}
