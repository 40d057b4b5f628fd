using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using Obmelia.PlayScene.Home.AsamiRoom;
using Obmelia.PlayScene.Home.BathRoom;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The spots of the play scene (the home and its rooms), the spot title with its sector buttons,
    // and the town map window with a marker per spot (opened by a spot's way to town: the living room's TownDoor, a town arrow).
    public static partial class Scenes
    {
        static partial void BuildMap(PlayParts parts)
        {
            var spots = Go(parts.Root.transform, "Spots").transform;
            var spotManager = Add<SpotManager>(parts.Root.transform, "SpotManager");
            spotManager._spots = new Dictionary<SpotID, Spot> { { SpotID.Home, Home(spots) } };

            var spotUIManager = Add<SpotUIManager>(parts.Root.transform, "SpotUIManager");
            spotUIManager._spotUI = Add<SpotUI>(parts.Canvas, "SpotUI");
            var spotUI = spotUIManager._spotUI.transform;
            spotUIManager._spotNameText = Label(spotUI, "SpotName", "");
            for (int i = 0; i < 3; i++) spotUIManager._sectorButtons.Add(SectorButton(spotUI, "Sector" + (i + 1)));

            var mapUIManager = Add<MapUIManager>(parts.Root.transform, "MapUIManager");
            mapUIManager._mapUI = MapUI(parts.Canvas, mapUIManager);

            // moves between spots wait for open popups (the common UI may have built the popup manager already)
            if (parts.Root.GetComponentInChildren<PopupManager>(true) == null) Add<PopupManager>(parts.Root.transform, "PopupManager");

            parts.Manager._managers.AddRange(new MonoBehaviour[] { spotManager, spotUIManager, mapUIManager });
        }

        static ButtonUI SectorButton(Transform parent, string name)
        {
            var button = Add<ButtonUI>(parent, name);
            button._button = button.gameObject.AddComponent<Button>();
            button._text = Label(button.transform, "Label", "");
            button._highlightObject = Go(button.transform, "Highlight");
            button.gameObject.SetActive(false);
            return button;
        }

        static MapUI MapUI(Transform canvas, MapUIManager manager)
        {
            var ui = Add<MapUI>(canvas, "MapUI");
            ui._bgGradients = new List<Image> { Add<Image>(ui.transform, "Background") };
            ui._bgGradientColors = new SerializedDictionary<TimeID, Color>();
            foreach (TimeID time in System.Enum.GetValues(typeof(TimeID))) ui._bgGradientColors[time] = time >= TimeID.Evening ? new Color(0.2f, 0.2f, 0.4f) : Color.white;
            MapMarker(manager, ui.transform, SpotID.Home);
            ui.gameObject.SetActive(false);
            return ui;
        }
    }
}
