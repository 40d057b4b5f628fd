using SH.Data;

namespace SH.UI
{
    // An object that can be lit up for the player to click
    public interface IHighlightable
    {
        SectorHighlightableID HighlightableID { get; }
        bool IsHighlighted { get; set; }
        void Highlight(bool on) => IsHighlighted = on;
    }
}
