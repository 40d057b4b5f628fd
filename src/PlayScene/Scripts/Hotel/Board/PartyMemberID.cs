namespace Obmelia.PlayScene.Board
{
    // The members of the player's party walking the hotel (J: the lead, the player)
    public enum PartyMemberID { J }
}
