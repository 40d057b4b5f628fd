using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class SpotUI
    {
        public void Open() => gameObject.SetActive(true);
        public void Close() => gameObject.SetActive(false);
    }

    // Spots that offer buttons to their other sectors.
    public interface ISectorUIProvider
    {
        List<ButtonUIData> GetSectorUIDatas();
    }

    public partial class SpotUIManager : IInitializable, ISubscriber
    {
        [SerializeField] public Text _spotNameText;
        [SerializeField] public List<ButtonUIBase> _sectorButtons = new();

        public void SubscribeObserver()
        {
            SpotManager.Instance._onSpotEnter.Subscribe(_ => Refresh());
            SpotManager.Instance._onSectorChangeEnd.Subscribe(_ => Refresh());
        }

        // Shows the current spot's name (its localized name, as the game's tooltips name a spot) and sector, and the buttons to
        // its other sectors; a sector's name is looked up in the localize table
        public void Refresh()
        {
            var spotManager = SpotManager.Instance;
            var spot = spotManager._spots[spotManager.CurrentSpot];
            var spotName = spotManager.CurrentSpot.ToLocalization();
            var sectorName = LocalizeManager.LocalizeText(spot.GetSectorName(spot.CurrentSector));
            SetCurrentSpotText(string.IsNullOrEmpty(sectorName) || sectorName == spotName ? spotName : $"{spotName} - {sectorName}");
            SetSectorUIDatas(spot is ISectorUIProvider provider ? provider.GetSectorUIDatas() : SectorButtons(spot));
            ShowSpotUI();
        }

        // A button per other sector of the spot; a closed one tells why when chosen.
        static List<ButtonUIData> SectorButtons(Spot spot) => spot.Sectors.Keys.Where(id => id != spot.CurrentSector)
            .Select(id => new ButtonUIData(LocalizeManager.LocalizeText(spot.GetSectorName(id)), () => MoveSector(spot, id), spot.CanMoveSector(id))).ToList();

        static void MoveSector(Spot spot, int sectorID)
        {
            if (spot.CanMoveSector(sectorID)) SpotManager.Instance.MoveSector(sectorID).Forget();
            else PopupManager.Instance.ShowAlertPopup(spot.GetSectorName(sectorID), spot.CannotMoveSectorReason(sectorID)).Forget();
        }
    }
}
