namespace SH.Data
{
    // The objects of a sector that an event can light up for the player to click
    public enum SectorHighlightableID { None, FanFix }
}
