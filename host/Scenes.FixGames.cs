/*
 * Builds the UI of three mini-games under the canvas's MiniGames layer, fills their serialized
 * fields, and then adds the laptop spot to Asami's room. The two repair games go through
 * RepairGame, which lays the board, the complete/cancel buttons, the timer and the audio source on
 * the content that MgGame supplies. The watering game goes through MgGame alone, so it gets none
 * of those parts. The builders only create and link objects; the sprites they make are new, empty
 * Sprite objects that carry only a name.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.AsamiRoom;
using Obmelia.PlayScene.MiniGame;
using UnityEngine;
using UnityEngine.UI;
using Elevator = Obmelia.PlayScene.MiniGame.FixElevator;
using LaptopGame = Obmelia.PlayScene.MiniGame.FixLaptop;
using Watering = Obmelia.PlayScene.MiniGame.WateringPot;

namespace Obmelia.Host
{
    // The repair games and the watering game (Main/Canvas/MiniGames/<Name>/Content): the hotel lobby's broken elevator
    // (FixElevator), Asami's dirty laptop (Main/Spots/Home/AsamiRoom/Laptop, FixLaptop) and the plant watering game,
    // started by the second floor's LittlePot with MiniGameID.Sawako_FurikoshiSatoru.
    public static partial class Scenes
    {
        static partial void BuildFixGames(PlayParts parts)
        {
            // Every builder below hangs its game under this one layer. Find with a plain name
            // looks only among the canvas's direct children.
            var layer = parts.Canvas.Find("MiniGames");
            BuildFixElevator(layer);
            BuildFixLaptop(layer);
            BuildWateringPot(layer);
            // Passing true makes GetComponentInChildren search inactive objects too, so the room
            // is found even while it is switched off. The room must exist, because AsamiRoomLaptop
            // uses its transform and list directly.
            AsamiRoomLaptop(parts.Root.GetComponentInChildren<HomeAsamiRoom>(true));
        }

        // The board, its complete/cancel buttons and the time bar of a repair game
        static T RepairGame<T>(Transform layer, string name, MiniGameID point) where T : RepairMiniGameBase
        {
            // MgGame runs first because every part below hangs off the _contentRectTransform it
            // supplies.
            var game = MgGame<T>(layer, name, point);
            var content = game._contentRectTransform;
            game._mainScene = Go(content, "Board");
            // The canvas group sits on the board only. Fading it or blocking its input leaves the
            // buttons and timer alone, since they are siblings of the board under the content, not
            // its children.
            game._canvasGroup = game._mainScene.AddComponent<CanvasGroup>();
            game._completeButton = MgButton(content, "Complete", "COMPLETE");
            game._cancelButton = MgButton(content, "Cancel", "CANCEL");
            game._timerSlider = Add<Slider>(content, "Timer");
            // Without a fillRect the slider has nothing to resize, so the remaining time would not
            // show.
            game._timerSlider.fillRect = MgImage(game._timerSlider.transform, "Fill").rectTransform;
            game._audioSource = content.gameObject.AddComponent<AudioSource>();
            return game;
        }

        // Four wires, each to the socket of its colour
        static void BuildFixElevator(Transform layer)
        {
            var game = RepairGame<Elevator.FixElevator>(layer, "FixElevator", MiniGameID.HotelLobby_Elevator);
            var board = game._mainScene.transform;
            // A Canvas on the content, given its own child camera as worldCamera, so the wires are
            // drawn through that camera.
            game._canvas = game._contentRectTransform.gameObject.AddComponent<Canvas>();
            game._canvas.worldCamera = Add<Camera>(game._contentRectTransform, "Camera");
            // Wires start under Plugs; Connected is the second parent the game can hold joined
            // wires under.
            game._connectedLineParent = Go(board, "Connected").transform;
            game._disconnectedLineParent = Go(board, "Plugs").transform;
            var sockets = Go(board, "Sockets").transform;
            game._baseSprites = new Dictionary<LineColor, Sprite>();
            game._stretchSprites = new Dictionary<LineColor, Sprite>();
            game._elevatorStartLines = new Dictionary<int, Elevator.ElevatorStartLine>();
            game._elevatorEndLines = new Dictionary<int, Elevator.ElevatorEndLine>();
            for (int i = 0; i < 4; i++)
            {
                // The colours run 1 to 4 (i + 1), so the enum's value 0 is never used for a wire.
                var color = (LineColor)(i + 1);
                game._baseSprites[color] = new Sprite { name = "Wire" + color };
                game._stretchSprites[color] = new Sprite { name = "WireStretched" + color };
                var start = Add<Elevator.ElevatorStartLine>(game._disconnectedLineParent, "Start" + color);
                start._image = start.gameObject.AddComponent<Image>();
                start._stretchImage = MgImage(start.transform, "Stretch");
                start._stretchBody = start._stretchImage.rectTransform;
                start._dragPoint = Go(start.transform, "DragPoint");
                start._color = color;
                // Plug key k always has colour k + 1.
                game._elevatorStartLines.Add(i, start);
                // the sockets stand in another order than the plugs
                var end = Add<Elevator.ElevatorEndLine>(sockets, "End" + (LineColor)((i + 2) % 4 + 1));
                // Trace: i=0 gives key 2 named colour 3, i=1 gives key 3 with colour 4, i=2 gives
                // key 0 with colour 1, and i=3 gives key 1 with colour 2. The sockets are
                // therefore created in colour order 3, 4, 1, 2, each key 0–3 appears once so Add
                // never throws, and a key is always the colour minus 1.
                game._elevatorEndLines.Add((i + 2) % 4, end);
            }
            foreach (var (id, end) in game._elevatorEndLines)
            {
                end._image = end.gameObject.AddComponent<Image>();
                end._attachPoint = Go(end.transform, "AttachPoint").transform;
                end._attachPoint.gameObject.SetActive(false);
                // The colour is rebuilt from the key (id + 1), so it matches the socket's name and
                // the plug with the same key.
                end._color = (LineColor)(id + 1);
            }
        }

        // Nine numbered buttons behind a loading bar
        static void BuildFixLaptop(Transform layer)
        {
            var game = RepairGame<LaptopGame.FixLaptop>(layer, "FixLaptop", MiniGameID.AsamiRoomRedDot__FixLaptop);
            var board = game._mainScene.transform;
            game._buttonPanel = Go(board, "Wifi");
            game._buttonPanelCanvasGroup = game._buttonPanel.AddComponent<CanvasGroup>();
            game._buttonParent = Go(game._buttonPanel.transform, "Keys").GetComponent<RectTransform>();
            // A fixed 600×400 area for the nine keys.
            game._buttonParent.sizeDelta = new Vector2(600f, 400f);
            game._buttons = new List<LaptopGame.FixLaptopButton>();
            // The keys are named Key1 to Key9; their Number labels start empty.
            for (int i = 1; i <= 9; i++)
            {
                var button = Add<LaptopGame.FixLaptopButton>(game._buttonParent, "Key" + i);
                button._button = button.gameObject.AddComponent<Button>();
                button._image = button.gameObject.AddComponent<Image>();
                button._text = Label(button.transform, "Number", "");
                button._normalSprite = new Sprite { name = "Key" };
                button._doneSprite = new Sprite { name = "KeyDone" };
                // A key pairs its sprite with a text colour: black on the normal sprite, gray on
                // the done sprite.
                button._normalTextColor = Color.black;
                button._doneTextColor = Color.gray;
                game._buttons.Add(button);
            }
            game._errorImage = MgImage(board, "Error");
            // The loading panel gets its own canvas group, so it can fade separately from the Wifi
            // panel.
            game._loadingPanel = Go(board, "Loading");
            game._loadingPanelCanvasGroup = game._loadingPanel.AddComponent<CanvasGroup>();
            game._loadingImage = MgImage(game._loadingPanel.transform, "Image");
            game._loadingSlider = Add<Slider>(game._loadingPanel.transform, "Bar");
        }

        // A kettle over the pot, the water gauge (the pot holds 10) and the water the plant needs
        static void BuildWateringPot(Transform layer)
        {
            // Uses MgGame rather than RepairGame, so there is no board, no complete/cancel
            // buttons, no timer slider and no audio source here.
            var game = MgGame<Watering.WateringPot>(layer, "WateringPot", MiniGameID.Sawako_FurikoshiSatoru);
            var content = game._contentRectTransform;
            game._kettle = Add<Watering.Kettle>(content, "Kettle");
            game._kettle._image = game._kettle.gameObject.AddComponent<Image>();
            game._kettle._interactPoint = Go(game._kettle.transform, "InteractPoint");
            game._waterSlider = Add<Slider>(content, "Water");
            // The Slider's minimum stays at its default of 0, so the gauge runs from 0 to 10.
            game._waterSlider.maxValue = 10f;
            game._waterAnimator = Add<Animator>(content, "WaterFall");
            game._needText = Label(content, "Need", "");
            // The field object and its watering can must already exist when this runs; here they
            // only receive their find point, time bar and soil mask.
            var field = game._miniGameManager;
            field._wateringCan._findPoint = Go(content, "FindPoint");
            field._waterTimeBar = Add<Slider>(content, "TimeBar");
            field._waterCleanMask = MgImage(content, "Soil");
        }

        // Asami's laptop: dirty until its Wi-Fi is fixed (FixLaptop, by the red-dot cut-scene of the time of day)
        static void AsamiRoomLaptop(HomeAsamiRoom room)
        {
            var laptop = Add<Laptop>(room.transform, "Laptop");
            laptop._normalLaptop = Add<NormalLaptop>(laptop.transform, "NormalLaptop");
            laptop._dirtyLaptop = Add<DirtyLaptop>(laptop.transform, "DirtyLaptop");
            (laptop._dirtyLaptop._spriteRenderer, laptop._dirtyLaptop._normalSprites, laptop._dirtyLaptop._highlightSprites) = PartSprites(laptop._dirtyLaptop);
            laptop._dirtyLaptop._bubble = Bubble(laptop._dirtyLaptop.transform);
            // The spot is interactable from the start and is added to the room's spot list, which
            // is how the room holds it.
            laptop.Interactable = true;
            room._spotObjects.Add(laptop);
        }
    }
}
