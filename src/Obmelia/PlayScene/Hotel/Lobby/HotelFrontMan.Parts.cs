/*
 * Two front-man variants with the same hover support: Material is the renderer's material, or null
 * when there is no Renderer or it was destroyed, and ShowTooltip shows the localized front-man
 * name.
 */
using Obmelia.UI;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public partial class HotelFrontMan
    {
        // the sprite's material (its _FlashAmount lights the front man up on hover)
        public Material Material => GetComponent<Renderer>() is { } r && r != null ? r.material : null;

        public void ShowTooltip() => TooltipHelper.Show(LocalizeManager.LocalizeText("Hotel.FrontMan"));
    }

    public partial class MentalBreakDownHotelFrontMan
    {
        public Material Material => GetComponent<Renderer>() is { } r && r != null ? r.material : null;

        public void ShowTooltip() => TooltipHelper.Show(LocalizeManager.LocalizeText("Hotel.FrontMan"));
    }
}
