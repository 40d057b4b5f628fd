/*
 * Lets play-scene code show or hide UI groups by enum, show localized alert messages and read the
 * current sector.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Switches the play scene's UI groups (children named after their number) and shows messages.
    public class ObmeliaUI : MonoBehaviourSingleton<ObmeliaUI>
    {
        public void SwitchTo(Enum uiNumber, bool isActive)
        {
            // Transform.Find with a plain name looks only at direct children, so the group must be
            // a direct child named exactly as the enum member.
            var group = transform.Find(uiNumber.ToString());
            // A group that is not found is skipped without any error.
            if (group != null) group.gameObject.SetActive(isActive);
        }

        public async UniTask OpenMessageWindow(string messageKey)
        {
            // Without a popup manager nothing is shown and the task ends at once.
            if (PopupManager.Instance != null)
                await PopupManager.Instance.ShowAlertPopup(string.Empty, LocalizeManager.LocalizeText(messageKey));
        }

        /// <summary>
        /// An unknown spot falls back to the enum name as the popup title.
        /// </summary>
        public static void OpenSpotInfoPopUpWindow(SpotID spotID) =>
            UIManager.Alert(SpotManager.Instance._spots.TryGetValue(spotID, out var spot) ? spot.Name : spotID.ToString(), LocalizeManager.LocalizeText($"SpotInfo.{spotID}"));
    }

    // Where the player is in the play scene.
    public class ObmeliaManager : Singleton<ObmeliaManager>
    {
        /// <summary>
        /// Reads 0 when no spot manager exists.
        /// </summary>
        public static int CurrentSector => SpotManager.Instance != null ? SpotManager.Instance.CurrentSector : 0;
        public global::Obmelia.PlayScene.LightHouse.UI.LightHouseInfo LightHouse { get; } = new();
    }
}
