using System.Collections.Generic;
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

        // Shows the current spot's name (and sector) and the buttons to its other sectors.
        public void Refresh()
        {
            var spotManager = SpotManager.Instance;
            if (!spotManager._spots.TryGetValue(spotManager.CurrentSpot, out var spot))
            {
                HideSpotUI();
                return;
            }
            var sectorName = spot.GetSectorName(spot.CurrentSector);
            SetCurrentSpotText(string.IsNullOrEmpty(sectorName) || sectorName == spot.Name ? spot.Name : $"{spot.Name} - {sectorName}");
            SetSectorUIDatas(spot is ISectorUIProvider provider ? provider.GetSectorUIDatas() : new List<ButtonUIData>());
            ShowSpotUI();
        }
    }
}
