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
    // and the town map window with a marker per spot (opened by Canvas/MapButton).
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
            var mapButton = Add<Button>(parts.Canvas, "MapButton");
            Label(mapButton.transform, "Label", "Map");
            mapButton.onClick.AddListener(() => MapUIManager.Instance.ShowMapUI());

            // moves between spots wait for open popups (the common UI may have built the popup manager already)
            if (parts.Root.GetComponentInChildren<PopupManager>(true) == null) Add<PopupManager>(parts.Root.transform, "PopupManager");

            parts.Manager._managers.AddRange(new MonoBehaviour[] { spotManager, spotUIManager, mapUIManager });
        }

        static Home Home(Transform parent)
        {
            var home = Add<Home>(parent, "Home");
            home.gameObject.SetActive(false);
            home._bgms = new SerializedDictionary<TimeID, AudioClip>();
            home._ambiences = new SerializedDictionary<TimeID, AudioClip>();
            home._fadeRenderers = new List<SpriteRenderer>();
            home._miniMap = Add<HomeMiniMap>(home.transform, "MiniMap");
            home._miniMap._miniMapSectors = new SerializedDictionary<RoomID, MiniMapSector>();
            home._rooms = new SerializedDictionary<RoomID, HomeRoom>();

            var asamiRoom = Add<HomeAsamiRoom>(home.transform, "AsamiRoom");
            asamiRoom._setPoints = SetPoints(asamiRoom.transform);
            asamiRoom._sortableObjects = new List<SortingGroup>();
            asamiRoom._spotObjects = new List<SpotObject>();
            asamiRoom._fadeRenderers = new List<SpriteRenderer>();
            Room(home, RoomID.AsamiRoom, asamiRoom, "Asami's Room");
            var window = Add<TimelyRefresh>(asamiRoom.transform, "Window");
            window._spriteRenderer = window.gameObject.AddComponent<SpriteRenderer>();
            window._timeSprites = new SerializedDictionary<TimeID, Sprite>();
            foreach (var time in new[] { TimeID.Morning, TimeID.Noon, TimeID.Afternoon, TimeID.Evening, TimeID.Night })
                window._timeSprites[time] = new Sprite { name = "Window" + time };

            var bathRoom = Add<HomeBathRoom>(home.transform, "BathRoom");
            bathRoom._setPoints = SetPoints(bathRoom.transform);
            bathRoom._spotObjects = new List<SpotObject>();
            bathRoom._shiningObjects = new List<ShiningObjectBase>();
            bathRoom._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(bathRoom.transform, "DayLight"), Add<SpriteRenderer>(bathRoom.transform, "NightLight") };
            bathRoom._livingRoomMovePoint = Add<MovePoint>(bathRoom.transform, "Door");
            bathRoom._livingRoomMovePoint._targetSpot = SpotID.Home;
            bathRoom._livingRoomMovePoint._targetSector = (int)RoomID.AsamiRoom;
            Room(home, RoomID.BathRoom, bathRoom, "Bathroom");
            return home;
        }

        static SerializedDictionary<SetPointID, Transform> SetPoints(Transform room) =>
            new() { { SetPointID.In, Go(room, "In").transform }, { SetPointID.Out, Go(room, "Out").transform } };

        // A room of the home, hidden until entered, with its button on the home's mini-map
        static void Room(Home home, RoomID id, HomeRoom room, string label)
        {
            room._arrowUIText = label;
            room._cameraPoint = Go(room.transform, "Camera").transform;
            room.gameObject.SetActive(false);
            home._rooms.Add(id, room);

            var sector = Add<MiniMapSector>(home._miniMap.transform, id.ToString());
            sector._interactable = true;
            sector._selectImage = Add<Image>(sector.transform, "Select");
            sector._nameText = Label(sector.transform, "Name", label);
            home._miniMap._miniMapSectors.Add(id, sector);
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
            foreach (var spotID in new[] { SpotID.Home })
            {
                var marker = Add<MovePoint>(ui.transform, spotID.ToString());
                marker._targetSpot = spotID;
                marker._nameText = Label(marker.transform, "Name", spotID.ToString());
                marker._alert = Go(marker.transform, "Alert");
                marker._alert.SetActive(false);
                manager._spotMarkers[spotID] = marker;
            }
            ui.gameObject.SetActive(false);
            return ui;
        }
    }
}
