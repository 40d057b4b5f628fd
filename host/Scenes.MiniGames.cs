/*
 * Builds the mini-game layer under the canvas: the MiniGameManager with its message panel, the
 * clear/fail result screen, the house work screens and start button, and one object per mini-game.
 * Every game goes through MgGame, which names it, sets its MiniGameID, and gives it a Content
 * rect, a guide label and a disabled time-limit clock as its fail logic. Each Build method then
 * adds that game's own pieces. Generic builders such as BuildCleanTable, BuildSunbed and
 * BuildCleanBed lay out one design for several subclasses that differ in type, name and id.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.MiniGame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Bed = Obmelia.PlayScene.MiniGame.CleanBed;
using Bug = Obmelia.PlayScene.MiniGame.ExterminationBug;
using Basin = Obmelia.PlayScene.MiniGame.CleanBasin;
using Dish = Obmelia.PlayScene.MiniGame.WashingDish;
using Password = Obmelia.PlayScene.MiniGame.EnterPassword;
using Purifier = Obmelia.PlayScene.MiniGame.RefillWaterPurifier;
using Stove = Obmelia.PlayScene.MiniGame.TurnOffStove;
using Sunbed = Obmelia.PlayScene.MiniGame.CleanSunBed;
using Table = Obmelia.PlayScene.MiniGame.CleanTable;
using Burner = Obmelia.PlayScene.MiniGame.TurnOffHotelBurner;
using Washer = Obmelia.PlayScene.MiniGame.RunWasher;
using StaffTable = Obmelia.PlayScene.MiniGame.CleanStaffRoomTable;
using TV = Obmelia.PlayScene.MiniGame.FixTV;
using Doll = Obmelia.PlayScene.MiniGame.RepairDoll;
using Ship = Obmelia.PlayScene.MiniGame.SpaceShip;
using Ufo = Obmelia.PlayScene.MiniGame.UFO;
using Tube = Obmelia.PlayScene.MiniGame.FillTubeAir;
using Bean = Obmelia.PlayScene.MiniGame.RefillBean;

namespace Obmelia.Host
{
    // The mini-game layer of the play scene: the manager, the result and house work screens, and the mini-games it finds
    // (by type) at Init, each under Main/Canvas/MiniGames/<Name>/Content. The room objects that start them belong to the
    // map; they call MiniGameManager.Instance.StartMiniGame(id) (or MiniGameLevel) with the ids given here.
    public static partial class Scenes
    {
        /// <summary>
        /// Creates the MiniGames layer that BuildKitchenGames later finds by name under the canvas,
        /// so this builder has to run first.
        /// </summary>
        static partial void BuildMiniGames(PlayParts parts)
        {
            var layer = Go(parts.Canvas, "MiniGames").transform;
            var manager = Add<MiniGameManager>(parts.Root.transform, "MiniGameManager");
            manager._messagePanel = Go(layer, "Message");
            manager._messageText = Label(manager._messagePanel.transform, "Text", "");
            // The message panel and its text label are built first and hidden at start.
            manager._messagePanel.SetActive(false);
            // MgResultUI fills every field of the result screen and then calls its Init.
            manager._resultUI = MgResultUI(layer);
            MgHouseWork(layer, manager);

            // Each subclass gets its own object, name and id but the same table layout. The
            // where-constraint on CleanTable lets the builder set CleanTable's fields on any of
            // them.
            BuildCleanTable<Table.CleanTable>(layer, "CleanTable", MiniGameID.Table);
            BuildCleanTable<Table.CleanKitchenTable>(layer, "CleanKitchenTable", MiniGameID.MsTableCleaning);
            BuildCleanTable<Table.CleanPlayerRoomBed>(layer, "CleanPlayerRoomBed", MiniGameID.HomeFillThePantyPan);
            BuildEnterPassword(layer);
            BuildExterminationBug(layer);
            // These three variants share the towel-and-dust layout and differ only in type, object
            // name and id.
            BuildSunbed<Sunbed.CleanSunbed>(layer, "CleanSunbed", MiniGameID.HotelPool_Sun);
            BuildSunbed<Sunbed.CleanLivingRoomFloor>(layer, "CleanLivingRoomFloor", MiniGameID.LivingRoomDirtyFloor);
            BuildSunbed<Sunbed.CleanSecondFloor>(layer, "CleanSecondFloor", MiniGameID.Dust);
            BuildCleanBasin(layer);
            BuildWashingDish(layer);
            BuildTurnOffStove(layer);
            BuildTurnOffHotelBurner(layer);
            BuildRefillWaterPurifier(layer);
            // Two bed games share one layout: the plain bed type and Asami's bed type.
            BuildCleanBed<Bed.CleanBed>(layer, "CleanBed", MiniGameID.BedCleaning);
            BuildCleanBed<Bed.CleanAsamiBed>(layer, "CleanAsamiBed", MiniGameID.AsamiRoomRedDot__FixAsamiBed);
            BuildRunWasher(layer);
            BuildCleanStaffRoomTable(layer);
            BuildFixTV(layer);
            BuildRepairDoll(layer);
            BuildSpaceShip(layer);
            BuildUFO(layer);
            BuildFillTubeAir(layer);
            BuildRefillBean(layer);
            // the frame the scenario mini-games (the tube) are shown in
            var gimmick = Add<MasterData.GimmickUIController>(layer, "GimmickUI");
            gimmick._panel = Go(gimmick.transform, "Panel");
            gimmick._panel.SetActive(false);

            // The manager is registered only after every screen and game above exists.
            parts.Manager._managers.Add(manager);
        }

        #region Screens

        /// <summary>
        /// The clear and fail panels each get an image and a fixed label, and the clear panel also
        /// gets a particle system. The canvas group sits on the shared Panel that holds both.
        /// </summary>
        static MiniGameResultUI MgResultUI(Transform layer)
        {
            var ui = Add<MiniGameResultUI>(layer, "Result");
            ui._mainanel = Go(ui.transform, "Panel");
            ui._canvasGroup = ui._mainanel.AddComponent<CanvasGroup>();
            ui._clearPanel = Go(ui._mainanel.transform, "Clear");
            ui._clearText = Add<Image>(ui._clearPanel.transform, "ClearText");
            Label(ui._clearPanel.transform, "Label", "CLEAR");
            ui._clearEffect = ui._clearPanel.AddComponent<ParticleSystem>();
            ui._failPanel = Go(ui._mainanel.transform, "Fail");
            ui._failText = Add<Image>(ui._failPanel.transform, "FailText");
            Label(ui._failPanel.transform, "Label", "FAIL");
            // Init runs only after every field above has been assigned.
            ui.Init();
            return ui;
        }

        // House work: a start button, the countdown/timer screen, the end screen and the guide (cost, or why it can't start)
        static void MgHouseWork(Transform layer, MiniGameManager manager)
        {
            // The countdown panel holds four labels under one parent: 3, 2, 1 and START.
            var ui = Add<HouseWorkUI>(layer, "HouseWork");
            ui._countDownPanel = Go(ui.transform, "CountDown");
            ui._3Text = Label(ui._countDownPanel.transform, "3", "3");
            ui._2Text = Label(ui._countDownPanel.transform, "2", "2");
            ui._1Text = Label(ui._countDownPanel.transform, "1", "1");
            ui._startText = Label(ui._countDownPanel.transform, "Start", "START");
            ui._doneText = Label(ui.transform, "Done", "");
            ui._currentVitalityText = Label(ui.transform, "Vitality", "");
            ui._maxVitalityText = Label(ui.transform, "MaxVitality", "");
            ui._timer = Add<HouseWorkTimer>(ui.transform, "Timer");
            ui._timer._clockRectTransform = ui._timer.GetComponent<RectTransform>();
            // Field and object names differ here: _minuteText is the Minute label, _dotText is the
            // Second label, and _secondText is the Hundredth label.
            ui._timer._minuteText = Label(ui._timer.transform, "Minute", "");
            ui._timer._dotText = Label(ui._timer.transform, "Second", "");
            ui._timer._secondText = Label(ui._timer.transform, "Hundredth", "");
            // The house work screen starts hidden, and the manager keeps a reference to it.
            ui.gameObject.SetActive(false);
            manager._houseWorkUI = ui;

            var result = Add<HouseWorkResultUI>(layer, "HouseWorkResult");
            result._mainanel = Go(result.transform, "Panel");
            result._canvasGroup = result._mainanel.AddComponent<CanvasGroup>();
            result._endPanel = Go(result._mainanel.transform, "End");
            result._endPanelRectTransform = result._endPanel.GetComponent<RectTransform>();
            result._endText = Add<Image>(result._endPanel.transform, "EndText");
            Label(result._endPanel.transform, "Label", "END");
            // Same order as the result screen: Init runs after the panel, rect and text are set.
            result.Init();
            manager._houseWorkResultUI = result;

            manager._houseWorkGuidePanel = Go(layer, "HouseWorkGuide");
            manager._houseWorkGuideText = Label(manager._houseWorkGuidePanel.transform, "Text", "");
            var close = manager._houseWorkGuidePanel.AddComponent<Button>();
            // Clicking anywhere on the guide panel hides it. The lambda holds the manager and
            // closes that manager's own panel.
            close.onClick.AddListener(() => manager._houseWorkGuidePanel.SetActive(false));
            manager._houseWorkGuidePanel.SetActive(false);

            var start = Add<Button>(layer, "HouseWorkButton");
            Label(start.transform, "Label", "HOUSEWORK");
            // StartHouseWork returns a UniTask. Forget runs it without awaiting, so the click
            // handler returns at once.
            start.onClick.AddListener(() => manager.StartHouseWork().Forget());
        }

        #endregion

        #region Helpers

        // The common fields of a mini-game: its content panel and guide line
        static T MgGame<T>(Transform layer, string name, MiniGameID point) where T : MiniGameBase
        {
            // Every mini-game, including the kitchen's tutorial games, is built here, so each one
            // has the same Content rect, guide label and time-limit fail logic.
            var game = Add<T>(layer, name);
            game._point = point;
            game._contentRectTransform = Go(game.transform, "Content").GetComponent<RectTransform>();
            game._guideText = Label(game._contentRectTransform, "Guide", "");
            // This one-clock array is the game's entire fail logic; no builder in these files adds
            // another fail check.
            game._failLogics = MgTimeLimit(game._contentRectTransform);
            return game;
        }

        // The clock every mini-game fails on when it runs out: the house work's time (MiniGameManager.BaseHouseWorkTime),
        // shaking in its last third (as SpaceShipTimer's bounces); off until the manager starts the check
        static MiniGameFailLogicBase[] MgTimeLimit(Transform content)
        {
            // The clock is disabled on creation, so it does not run until something enables it.
            var clock = Add<MiniGameTimeLimit>(content, "TimeLimit");
            clock.enabled = false;
            clock._canvasGroup = clock.gameObject.AddComponent<CanvasGroup>();
            clock._clockRectTransform = clock.GetComponent<RectTransform>();
            clock._slider = Add<Slider>(clock.transform, "Slider");
            clock._fillImage = MgImage(clock.transform, "Fill");
            clock._timeLimit = MiniGameManager.BaseHouseWorkTime;
            // The bounce threshold is a third of the limit. For example, with a 30-second base
            // time the threshold is 10 seconds.
            clock._bounceThreshold = MiniGameManager.BaseHouseWorkTime / 3f;
            clock._normalColor = Color.white;
            // Normal is white, bounce is an orange-red of (1, 0.375, 0.25), and danger is pure
            // red.
            clock._bounceColor = new Color(1f, 0.375f, 0.25f);
            clock._dangerColor = Color.red;
            return new MiniGameFailLogicBase[] { clock };
        }

        static Image MgImage(Transform parent, string name) => Add<Image>(parent, name);

        static RectTransform MgRect(Transform parent, string name, float x, float y)
        {
            // Places a plain child at the anchored position (x, y). The bug and meteor builders
            // use it for path end points.
            var rect = Go(parent, name).GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(x, y);
            return rect;
        }

        /// <summary>
        /// Every key maps to a null sprite, so lookups find an entry but no sprite. A repeated key
        /// overwrites its entry rather than throwing; MgSprites(true, false) yields two null
        /// entries.
        /// </summary>
        static Dictionary<TKey, Sprite> MgSprites<TKey>(params TKey[] keys)
        {
            var sprites = new Dictionary<TKey, Sprite>();
            foreach (var key in keys) sprites[key] = null;
            return sprites;
        }

        static Button MgButton(Transform parent, string name, string text)
        {
            // The new Image becomes the button's target graphic, and builders read it back through
            // button.image.
            var button = Add<Button>(parent, name);
            button.image = button.gameObject.AddComponent<Image>();
            Label(button.transform, "Label", text);
            return button;
        }

        #endregion

        #region House chores

        // A table (or bed) with three pieces of trash to drag into the trash can
        static void BuildCleanTable<T>(Transform layer, string name, MiniGameID point) where T : Table.CleanTable
        {
            var game = MgGame<T>(layer, name, point);
            var content = game._contentRectTransform;
            game._tableRectTransform = Go(content, "Table").GetComponent<RectTransform>();
            game._trashes = new Dictionary<int, Table.CleanTableTrash>();
            game._trashSprites = new Dictionary<Table.TrashImageID, Sprite>();
            // Three trashes keyed 1 to 3, each passed its own key in Init. They are parented to
            // the table rect, so they sit on the table.
            for (int i = 1; i <= 3; i++)
            {
                var trash = Add<Table.CleanTableTrash>(game._tableRectTransform, "Trash" + i);
                trash._rectTransform = trash.GetComponent<RectTransform>();
                trash._image = trash.gameObject.AddComponent<Image>();
                trash._dragPoint = Go(trash.transform, "DragPoint");
                trash.Init(game, i);
                game._trashes.Add(i, trash);
            }
            // The trash can gets a plain Image. Its Open child starts hidden.
            game._tranCan = Add<Table.TrashCan>(content, "TrashCan");
            game._tranCan.gameObject.AddComponent<Image>();
            game._tranCan._openLid = Go(game._tranCan.transform, "Open");
            game._tranCan._openLid.SetActive(false);
            game._tranCan.Init(game);
            // The inside rect is a child of the trash can object.
            game._trashCanInsideRectTransform = Go(game._tranCan.transform, "Inside").GetComponent<RectTransform>();
        }

        // Towel and dust: the pool sunbed, the living room floor and the second floor
        static void BuildSunbed<T>(Transform layer, string name, MiniGameID point) where T : Sunbed.CleanSunbed
        {
            var game = MgGame<T>(layer, name, point);
            var content = game._contentRectTransform;
            // Only Dust1 gets a sprite entry, and that sprite is null.
            game._dustSprites = MgSprites(Sunbed.DustImageID.Dust1);
            game._sunbedDusts = new Dictionary<int, Sunbed.SunbedDust>();
            // Three dusts keyed 1 to 3, each with its own empty OnCleanComplete event and a Bling
            // child.
            for (int i = 1; i <= 3; i++)
            {
                var dust = Add<Sunbed.SunbedDust>(content, "Dust" + i);
                dust._stainImage = dust.gameObject.AddComponent<Image>();
                dust._blingObject = Go(dust.transform, "Bling");
                dust.OnCleanComplete = new UnityEvent();
                game._sunbedDusts.Add(i, dust);
            }
            game._sunbedTowel = Add<Sunbed.SunbedTowel>(content, "Towel");
            game._sunbedTowel._rectTransform = game._sunbedTowel.GetComponent<RectTransform>();
            game._sunbedTowel._image = game._sunbedTowel.gameObject.AddComponent<Image>();
            game._sunbedTowel._dragPoint = Go(game._sunbedTowel.transform, "DragPoint");
            // The towel movement threshold is fixed at 100 for all three variants.
            game._towelMoveDistanceThreshold = 100f;
        }

        // The bathroom mirror: wipe the stains with the towel
        static void BuildCleanBasin(Transform layer)
        {
            var game = MgGame<Basin.CleanBasin>(layer, "CleanBasin", MiniGameID.MsWashingFaceAndBrushingTeeth);
            var content = game._contentRectTransform;
            // Same layout as the sunbed games, but with mirror stains; only Stain1 has a (null)
            // sprite entry.
            game._stainSprites = MgSprites(Basin.StainImageID.Stain1);
            game._mirrorStains = new Dictionary<int, Basin.MirrorStain>();
            for (int i = 1; i <= 3; i++)
            {
                var stain = Add<Basin.MirrorStain>(content, "Stain" + i);
                stain._stainImage = stain.gameObject.AddComponent<Image>();
                stain._blingObject = Go(stain.transform, "Bling");
                stain.OnCleanComplete = new UnityEvent();
                game._mirrorStains.Add(i, stain);
            }
            game._towel = Add<Basin.Towel>(content, "Towel");
            game._towel._rectTransform = game._towel.GetComponent<RectTransform>();
            game._towel._image = game._towel.gameObject.AddComponent<Image>();
            game._towel._dragPoint = Go(game._towel.transform, "DragPoint");
            // The bubble particle system sits on a Bubble child of the towel.
            game._towel._bubble = Go(game._towel.transform, "Bubble").AddComponent<ParticleSystem>();
            // Towel.Init runs after all of the towel's fields, including the bubble, are set.
            game._towel.Init(game);
            game._cleanMirrorImage = MgImage(content, "CleanMirror");
        }

        // The kitchen sink: open the tap, close it when the basin is nearly drained
        static void BuildWashingDish(Transform layer)
        {
            var game = MgGame<Dish.WashingDish>(layer, "WashingDish", MiniGameID.MsDishWashing);
            var content = game._contentRectTransform;
            game._sinkHandle = Add<Dish.SinkHandle>(content, "SinkHandle");
            game._sinkHandle._image = game._sinkHandle.gameObject.AddComponent<Image>();
            game._sinkHandle._interactPoint = Go(game._sinkHandle.transform, "InteractPoint");
            game._waterSlider = Add<Slider>(content, "Water");
            // A max of 100 gives the water level a 0 to 100 range. The slider starts hidden.
            game._waterSlider.maxValue = 100f;
            game._waterSlider.gameObject.SetActive(false);
            game._waterFallAnimator = Add<Animator>(content, "WaterFall");
        }

        // The frying pan: press the button to turn the stove off
        static void BuildTurnOffStove(Transform layer)
        {
            var game = MgGame<Stove.TurnOffStove>(layer, "TurnOffStove", MiniGameID.MINI_PAN_GAS_OFF);
            var content = game._contentRectTransform;
            game._turnOffButton = MgButton(content, "TurnOffButton", "OFF");
            // Read back from the Image that MgButton assigned to button.image.
            game._turnOffButtonImage = game._turnOffButton.image;
            game._fishImage = MgImage(content, "Fish");
            game._smokeParticle = Go(content, "Smoke").AddComponent<ParticleSystem>();
        }

        // The kitchen table's trash family is above; the beds: trash off the bed, dirty blanket in the bucket, new one on
        static void BuildCleanBed<T>(Transform layer, string name, MiniGameID point) where T : Bed.CleanBed
        {
            var game = MgGame<T>(layer, name, point);
            var content = game._contentRectTransform;
            // A GraphicRaycaster on the content gives this game's UI its own raycaster.
            game._graphicRaycaster = content.gameObject.AddComponent<GraphicRaycaster>();
            game._bed = Go(content, "Bed");
            game._bedTrashes = new List<Bed.BedTrash>();
            // Two trashes on the bed, kept in a list in creation order rather than keyed by
            // number.
            for (int i = 1; i <= 2; i++)
            {
                var trash = Add<Bed.BedTrash>(game._bed.transform, "Trash" + i);
                trash._image = trash.gameObject.AddComponent<Image>();
                game._bedTrashes.Add(trash);
            }
            game._bedBlanket = Go(game._bed.transform, "BlanketPlace");
            game._bedBlanket.AddComponent<Image>();
            // The dirty and new blankets are built the same way: an image, a rect and a DragPoint
            // child, placed in the content beside the bed.
            game._dirtyBlanket = Add<Bed.DirtyBlanket>(content, "DirtyBlanket");
            game._dirtyBlanket._image = game._dirtyBlanket.gameObject.AddComponent<Image>();
            game._dirtyBlanket._rectTransform = game._dirtyBlanket.GetComponent<RectTransform>();
            game._dirtyBlanket._dragPoint = Go(game._dirtyBlanket.transform, "DragPoint");
            game._newBlanket = Add<Bed.NewBlanket>(content, "NewBlanket");
            game._newBlanket._image = game._newBlanket.gameObject.AddComponent<Image>();
            game._newBlanket._rectTransform = game._newBlanket.GetComponent<RectTransform>();
            game._newBlanket._dragPoint = Go(game._newBlanket.transform, "DragPoint");
            game._bucketImage = MgImage(content, "Bucket");
            // Both sprite dictionaries hold only TrashID.Can, with a null sprite.
            game._trashSprites = MgSprites(Bed.TrashID.Can);
            game._highlightTrashSprites = MgSprites(Bed.TrashID.Can);
        }

        // The washer's display asks for a setting per option; set them with +/- and press Run
        static void BuildRunWasher(Transform layer)
        {
            var game = MgGame<Washer.RunWasher>(layer, "RunWasher", MiniGameID.DirtyWasher);
            var content = game._contentRectTransform;
            var ids = new[] { Washer.WasherOptionID.Temperature, Washer.WasherOptionID.Rinse, Washer.WasherOptionID.Spin, Washer.WasherOptionID.Time };
            // MgSprites takes the ids array as its params array, giving one null entry per option.
            // The next line keys the state sprites by true and false.
            game._washerOptionSprites = MgSprites(ids);
            game._profitStateSprites = MgSprites(true, false);
            game._washerOptionItems = new Dictionary<Washer.WasherOptionID, Washer.WasherOptionItem>();
            // item is declared inside the loop, so each lambda captures its own option's item.
            // Pressing Plus on the Temperature item calls AdjustValue(1) on that item only.
            foreach (var id in ids)
            {
                var item = Add<Washer.WasherOptionItem>(content, id.ToString());
                item._optionImage = MgImage(item.transform, "Option");
                item._stateImage = MgImage(item.transform, "State");
                item._glowImage = MgImage(item.transform, "Glow");
                item._valueSlider = Add<Slider>(item.transform, "Value");
                item._valueSliderFillImage = MgImage(item._valueSlider.transform, "Fill");
                // The slider's fill rect is the Fill image's rect, so the slider resizes that
                // image.
                item._valueSlider.fillRect = item._valueSliderFillImage.rectTransform;
                item._profitValueSlider = Add<Slider>(item.transform, "Wanted");
                item._increaseButton = MgButton(item.transform, "Plus", "+");
                item._decreaseButton = MgButton(item.transform, "Minus", "-");
                item._increaseButton.onClick.AddListener(() => item.AdjustValue(1));
                item._decreaseButton.onClick.AddListener(() => item.AdjustValue(-1));
                item.OnProfitValue = new UnityEvent();
                game._washerOptionItems.Add(id, item);
            }
            game._runButton = Add<Washer.RunButton>(content, "Run");
            game._runButton._image = game._runButton.gameObject.AddComponent<Image>();
            game._runButton._label = Label(game._runButton.transform, "Label", "");
            game._runButton._interactable = true;
            // Pressing Run calls CheckClear on the game.
            game._runButton.OnClick.AddListener(game.CheckClear);
        }

        #endregion

        #region Hotel and other chores

        // A six-digit keypad; the code is shown on a note, the result panels close on a click
        static void BuildEnterPassword(Transform layer)
        {
            var game = MgGame<Password.EnterPassword>(layer, "EnterPassword", MiniGameID.Maintenance);
            var content = game._contentRectTransform;
            game._correctPasswordText = Label(content, "Note", "");
            game._passwordTexts = new List<Text>();
            // The digit labels are named Digit1 to Digit6 while their list index runs from 0 to 5.
            for (int i = 0; i < 6; i++) game._passwordTexts.Add(Label(content, "Digit" + (i + 1), ""));
            game._numberButton = new Dictionary<int, Password.PasswordNumberButton>();
            // Ten keys, 0 to 9, stored under the digit they show, all interactable.
            for (int n = 0; n <= 9; n++)
            {
                var button = Add<Password.PasswordNumberButton>(content, "Key" + n);
                button._interactable = true;
                Label(button.transform, "Label", n.ToString());
                game._numberButton.Add(n, button);
            }
            // Both result panels start hidden and close themselves when clicked.
            game._correctPanel = MgClosablePanel(content, "Correct", "OK");
            game._wrongPanel = MgClosablePanel(content, "Wrong", "WRONG");
        }

        static GameObject MgClosablePanel(Transform parent, string name, string text)
        {
            var panel = Go(parent, name);
            Label(panel.transform, "Text", text);
            // A Button on the panel itself hides the panel when it is clicked; the lambda captures
            // this panel only.
            panel.AddComponent<Button>().onClick.AddListener(() => panel.SetActive(false));
            panel.SetActive(false);
            return panel;
        }

        // Kitchen bugs crawling along paths; click them all
        static void BuildExterminationBug(Transform layer)
        {
            var game = MgGame<Bug.ExterminationBug>(layer, "ExterminationBug", MiniGameID.Spider);
            var content = game._contentRectTransform;
            game._bugs = new List<Bug.Bug>();
            game._paths = new List<Bug.BugMovePathData>();
            // Bug i runs along a horizontal path at y = 100 * i from x -300 to 300; bug 2 goes
            // from (-300, 200) to (300, 200). Bugs and paths are added in the same order, so index
            // k in each list belongs together.
            for (int i = 1; i <= 3; i++)
            {
                var bug = Add<Bug.Bug>(content, "Bug" + i);
                bug._image = bug.gameObject.AddComponent<Image>();
                bug._animator = bug.gameObject.AddComponent<Animator>();
                game._bugs.Add(bug);
                game._paths.Add(new Bug.BugMovePathData(MgRect(content, "PathFrom" + i, -300f, 100f * i), MgRect(content, "PathTo" + i, 300f, 100f * i)));
            }
            game._killParticle = Go(content, "Kill").AddComponent<ParticleSystem>();
            // An empty array: this game gets no collide images.
            game._collideImages = new Image[0];
        }

        // The hotel kitchen burner: close the valve, then switch the ventilation on
        static void BuildTurnOffHotelBurner(Transform layer)
        {
            // This game is given MiniGameID.NullID.
            var game = MgGame<Burner.TurnOffHotelBurner>(layer, "TurnOffHotelBurner", MiniGameID.NullID);
            var content = game._contentRectTransform;
            // A single valve, stored in a list of one.
            game._valves = new List<Burner.HotelBurnerValve>();
            var valve = Add<Burner.HotelBurnerValve>(content, "Valve");
            valve._image = valve.gameObject.AddComponent<Image>();
            valve._interactPoint = Go(valve.transform, "InteractPoint");
            game._valves.Add(valve);
            game._ventilationFan = Go(content, "Fan");
            game._ventilation = Add<Burner.HotelBurnerVentilation>(content, "Ventilation");
            game._ventilation._image = game._ventilation.gameObject.AddComponent<Image>();
            game._ventilation._interactPoint = Go(game._ventilation.transform, "InteractPoint");
            game._panSmokeParticle = Go(content, "PanSmoke").AddComponent<ParticleSystem>();
            game._ventilationSmokeParticle = Go(content, "VentSmoke").AddComponent<ParticleSystem>();
        }

        // The staff room purifier: take the empty barrel off, put the full one on
        static void BuildRefillWaterPurifier(Transform layer)
        {
            // Each barrel has its image and its animator on the same object.
            var game = MgGame<Purifier.RefillWaterPurifier>(layer, "RefillWaterPurifier", MiniGameID.FillingWater);
            var content = game._contentRectTransform;
            game._emptyWaterBarrel = Add<Purifier.EmptyWaterBarrel>(content, "EmptyBarrel");
            game._emptyWaterBarrel._image = game._emptyWaterBarrel.gameObject.AddComponent<Image>();
            game._emptyWaterBarrelAnimator = game._emptyWaterBarrel.gameObject.AddComponent<Animator>();
            game._waterBarrel = Add<Purifier.WaterBarrel>(content, "WaterBarrel");
            game._waterBarrel._image = game._waterBarrel.gameObject.AddComponent<Image>();
            game._waterBarrelAnimator = game._waterBarrel.gameObject.AddComponent<Animator>();
        }

        // The staff room table: drag each piece of trash into the can
        static void BuildCleanStaffRoomTable(Transform layer)
        {
            var game = MgGame<StaffTable.CleanStaffRoomTable>(layer, "CleanStaffRoomTable", MiniGameID.DishesSorting);
            var content = game._contentRectTransform;
            game._tableRectTransform = Go(content, "Table").GetComponent<RectTransform>();
            // The can's inside rect is the table rect itself, not a separate child of the can.
            game._trashCanInsideRectTransform = game._tableRectTransform;
            // The trashes get _id 0 to 2 while named Trash1 to Trash3. They are parented to the
            // table and not stored in any collection here.
            for (int i = 0; i < 3; i++)
            {
                var trash = Add<StaffTable.StaffRoomTableTrash>(game._tableRectTransform, "Trash" + (i + 1));
                trash._rectTransform = trash.GetComponent<RectTransform>();
                trash._image = trash.gameObject.AddComponent<Image>();
                trash._dragPoint = Go(trash.transform, "DragPoint");
                trash._id = i;
            }
            game._tranCan = Add<StaffTable.StaffRoomTrashCan>(content, "TrashCan");
            game._tranCan.gameObject.AddComponent<Image>();
        }

        // The TV's cables: four plugs, four sockets of the same colours
        static void BuildFixTV(Transform layer)
        {
            var game = MgGame<TV.FixTV>(layer, "FixTV", MiniGameID.TV);
            var content = game._contentRectTransform;
            // The content gets its own Canvas.
            game._canvas = content.gameObject.AddComponent<Canvas>();
            game._connectedLineParent = Go(content, "Plugs").transform;
            game._disconnectedLineParent = Go(content, "Dragging").transform;
            game._attachLineIconImage = MgImage(content, "CableIcon");
            var colors = new[] { LineColor.Red, LineColor.Blue, LineColor.Green, LineColor.Yellow };
            game._baseSprites = MgSprites(colors);
            game._stretchSprites = new Dictionary<LineColor, Sprite>();
            game._tvStartLines = new Dictionary<int, TV.TVStartLine>();
            game._tvEndLines = new Dictionary<int, TV.TVEndLine>();
            var sockets = Go(content, "Sockets").transform;
            // Index i ties a plug to a socket: plug i carries colors[i], and socket i uses the
            // same key in _tvEndLines, so key 1 pairs PlugBlue with Socket1. The socket gets no
            // colour here.
            for (int i = 0; i < colors.Length; i++)
            {
                game._stretchSprites[colors[i]] = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
                var plug = Add<TV.TVStartLine>(game._connectedLineParent, "Plug" + colors[i]);
                plug._image = plug.gameObject.AddComponent<Image>();
                plug._stretchImage = MgImage(plug.transform, "Stretch");
                plug._stretchBody = plug._stretchImage.rectTransform;
                plug._dragPoint = Go(plug.transform, "DragPoint");
                plug._color = colors[i];
                game._tvStartLines.Add(i, plug);
                var socket = Add<TV.TVEndLine>(sockets, "Socket" + i);
                socket._image = socket.gameObject.AddComponent<Image>();
                socket._attachPoint = Go(socket.transform, "AttachPoint").transform;
                // Each socket's attach point gets a Glow child.
                Go(socket._attachPoint, "Glow");
                game._tvEndLines.Add(i, socket);
            }
        }

        // Asami's fox plush: rub each dirty cotton patch until it is clean
        static void BuildRepairDoll(Transform layer)
        {
            var game = MgGame<Doll.RepairDoll>(layer, "RepairDoll", MiniGameID.AsamiRoomRedDot__CleanFoxPlush);
            var content = game._contentRectTransform;
            game._miniGameNavView = Add<PlayScene.Navigation.MiniGameNavView>(content, "NavView");
            // The nav view gets a Clouds child with a canvas group and a Foreground child.
            game._miniGameNavView._clouds = Go(game._miniGameNavView.transform, "Clouds").AddComponent<CanvasGroup>();
            game._miniGameNavView._foreground = Go(game._miniGameNavView.transform, "Foreground");
            game._cottonSprites = MgSprites(Doll.CottonImageID.Cotton1);
            game._cottons = new Dictionary<int, Doll.DollCotton>();
            // Three cottons keyed 1 to 3, each with its own empty OnRepairComplete event.
            for (int i = 1; i <= 3; i++)
            {
                var cotton = Add<Doll.DollCotton>(content, "Cotton" + i);
                cotton._cottonImage = cotton.gameObject.AddComponent<Image>();
                cotton.OnRepairComplete = new UnityEvent();
                game._cottons.Add(i, cotton);
            }
        }

        // Asami's space ship game: dodge the bullets with the arrow keys until the timer runs out
        static void BuildSpaceShip(Transform layer)
        {
            var game = MgGame<Ship.SpaceShip>(layer, "SpaceShip", MiniGameID.AsamiRoomSpaceShip);
            var content = game._contentRectTransform;
            // the field plays at the world's centre, where the bullets are shot at (the content rests at x -1920, MiniGameBase.Init)
            game.GetComponent<RectTransform>().anchoredPosition = new Vector2(1920f, 0f);
            // The bullet is built once inside the content, next to two empty parents, Bullets and
            // BulletPool.
            game._bulletPrefab = Add<Ship.SpaceShipBullet>(content, "Bullet");
            game._bulletPrefab.RectTransform = game._bulletPrefab.GetComponent<RectTransform>();
            game._bulletParent = Go(content, "Bullets").transform;
            game._bulletPoolParent = Go(content, "BulletPool").transform;
            game._player = Add<Ship.SpaceShipPlayer>(content, "Ship");
            game._player._rectTransform = game._player.GetComponent<RectTransform>();
            // The ship's rect is 60 by 60.
            game._player._rectTransform.sizeDelta = new Vector2(60f, 60f);
            game._player._explosion = Go(game._player.transform, "Explosion");
            // The explosion child starts hidden.
            game._player._explosion.SetActive(false);
            game._timer = Add<Ship.SpaceShipTimer>(content, "Timer");
            game._timer._canvasGroup = game._timer.gameObject.AddComponent<CanvasGroup>();
            game._timer._clockRectTransform = game._timer.GetComponent<RectTransform>();
            game._timer._slider = Add<Slider>(game._timer.transform, "Slider");
            game._timer._fillImage = MgImage(game._timer.transform, "Fill");
            // The fill image gets a new material that uses the built-in UI/Default shader.
            game._timer._fillImage.material = new Material(Shader.Find("UI/Default"));
            // This timer's limit is fixed at 10 seconds, separate from the house work clock that
            // MgGame adds.
            game._timer._timeLimit = 10f;
        }

        // Asami's galaxy star: meteors fly in; the alien shows up and must be hit twice before it attacks
        static void BuildUFO(Transform layer)
        {
            var game = MgGame<Ufo.UFO>(layer, "UFO", MiniGameID.AsamiRoomGalaxyStar);
            var content = game._contentRectTransform;
            game._meteors = new List<Ufo.Meteor>();
            game._paths = new List<Ufo.MeteorPathData>();
            // Meteor i crosses at y = 100 * i from x -900 to 900; meteor 4 goes from (-900, 400)
            // to (900, 400). Meteors and paths share indices.
            for (int i = 1; i <= 4; i++)
            {
                var meteor = Add<Ufo.Meteor>(content, "Meteor" + i);
                meteor._image = MgImage(meteor.transform, "Image");
                meteor._animator = meteor.gameObject.AddComponent<Animator>();
                game._meteors.Add(meteor);
                game._paths.Add(new Ufo.MeteorPathData { From = MgRect(content, "MeteorFrom" + i, -900f, 100f * i), To = MgRect(content, "MeteorTo" + i, 900f, 100f * i) });
            }
            game._explodeParticle = Go(content, "Explode").AddComponent<ParticleSystem>();
            // The explosion particle's object starts inactive.
            game._explodeParticle.gameObject.SetActive(false);
            game._alien = Add<Ufo.Alien>(content, "Alien");
            game._alien._animator = game._alien.gameObject.AddComponent<Animator>();
            // Alien.Init runs after the alien's animator is set.
            game._alien.Init(game);
            // The alien has a single spawn point.
            game._alienPoints = new List<Transform> { Go(content, "AlienPoint").transform };
        }

        // The pool tube: pump the handle until the tube is full
        static void BuildFillTubeAir(Transform layer)
        {
            var game = MgGame<Tube.FillTubeAir>(layer, "FillTubeAir", MiniGameID.HotelPool_Beach);
            var content = game._contentRectTransform;
            game._tubeAirInjector = Add<Tube.TubeAirInjector>(content, "Pump");
            game._tubeAirInjector._image = game._tubeAirInjector.gameObject.AddComponent<Image>();
            game._tubeAirInjector._interactPoint = Go(game._tubeAirInjector.transform, "InteractPoint");
            // The handle rect is a child of the pump.
            game._tubeAirInjectorHandleRectTransform = Go(game._tubeAirInjector.transform, "Handle").GetComponent<RectTransform>();
            game._tubeAnimator = Add<Animator>(content, "Tube");
        }

        // The coffee machine's bean hopper: press refill until it is full
        static void BuildRefillBean(Transform layer)
        {
            var game = MgGame<Bean.RefillBean>(layer, "RefillBean", MiniGameID.Bean);
            var content = game._contentRectTransform;
            game._beanRefillButton = Add<Bean.BeanRefillButton>(content, "RefillButton");
            game._beanRefillButton._image = game._beanRefillButton.gameObject.AddComponent<Image>();
            game._beanRefillButton._interactPoint = Go(game._beanRefillButton.transform, "InteractPoint");
            // The bubble image is a content-level Beans image, not a child of the refill button.
            game._beanRefillButton._bubbleImage = MgImage(content, "Beans");
            game._beanImage = MgImage(content, "Bean");
        }

        #endregion
    }
}
