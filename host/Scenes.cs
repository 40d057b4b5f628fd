/*
 * Builds each scene of the game in code and fills the fields its handlers and UI components
 * expect. Build turns a scene name into one builder. BuildSystem makes the objects that persist
 * across loads: the loading fade, the sound pools, the general sounds and the scenario engine,
 * which Scenario and Narration later read through ScenarioManager.Instance. Each scene builder
 * starts from an inactive root, hangs objects on it with Go, Add, Canvas and Label, wires fields
 * and listeners, and switches the root on last. Play passes one PlayParts through a fixed chain of
 * partial area builders; a partial method with no body is removed together with its calls.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GPM.UI;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utage;

namespace Obmelia.Host
{
    // The scenes the game loads, built in code with the objects its classes look up or are handed
    // (Unity would read them from scene files). Wiring done here stands for the scenes' inspector links.
    public static partial class Scenes
    {
        /// <summary>
        /// Each case compares against nameof of an enum member, so the expected string is the
        /// member's name itself, for example TITLE_SCENE. A name that matches no case builds
        /// nothing and raises no error.
        /// </summary>
        public static void Build(string name)
        {
            switch (name)
            {
                case nameof(Constants.SceneIndex.TITLE_SCENE): Title(); break;
                case nameof(Constants.SceneIndex.MAIN_SCENE): Play(); break;
                case nameof(Constants.SceneIndex.GALLERY_SCENE): Gallery(); break;
                case nameof(Constants.SceneIndex.SCENARIO_SCENE): Scenario(); break;
                case nameof(Constants.SceneIndex.NARRATION_SCENE): Narration(); break;
                // The fishing tutorial is keyed by its class's SceneName constant rather than by a
                // SceneIndex member.
                case Obmelia.PlayScene.Beach.FishingSector.FishingTutorial.SceneName: FishingTutorialScene(); break;
            }
        }

        #region Boot

        // The objects that live through every scene
        public static void BuildSystem()
        {
            var root = Root("System");
            // DontDestroyOnLoad keeps this root and its children alive when later scenes replace
            // the current one, so every scene can reach the loading UI, sounds and scenario
            // engine.
            Object.DontDestroyOnLoad(root);
            var canvas = Canvas(root.transform, "LoadingCanvas");

            var loading = Add<FadeLoadingUI>(canvas, "FadeLoading");
            loading._mainPanel = Go(loading.transform, "Panel");
            loading._fadeImage = Add<Image>(loading._mainPanel.transform, "Fade");
            // Init is called by hand while the root is still inactive, after the panel and fade
            // image are assigned.
            loading.Init();
            // Gallery's back button calls ChangeScene through SceneChangerContainer.Instance, and
            // this is the only SceneChangerContainer created in this class.
            root.AddComponent<SceneChangerContainer>()._loadingUI = loading;

            var mixer = new AudioMixer();
            var pooler = root.AddComponent<SoundPooler>();
            pooler.audioMixer = mixer;
            pooler._soundPools = new List<SoundPooler.SoundPool>();
            // One mixer group and one pool per type. For SFX the loop adds the group Master/SFX,
            // an empty holder named SoundSFX, and a root child named SFXSource carrying the
            // AudioSource, with a pool of size 1 that is resizable.
            foreach (var type in new[] { SoundType.BGM, SoundType.Ambience, SoundType.SFX, SoundType.Voice })
            {
                mixer.AddGroup("Master/" + type);
                var attach = Go(root.transform, "Sound" + type);
                pooler._soundPools.Add(new SoundPooler.SoundPool { SoundType = type, AttachObject = attach, AudioSource = Add<AudioSource>(root.transform, type + "Source"), Size = 1, Resizable = true });
            }
            // Click and Hover are the GeneralSoundIDs that the title buttons' general click and
            // hover sound players ask for.
            root.AddComponent<SoundManager>()._generalSoundClips = new() { { GeneralSoundID.Click, new AudioClip { name = "GeneralClick" } }, { GeneralSoundID.Hover, new AudioClip { name = "GeneralHover" } } };
            root.AddComponent<LocalizeManager>();

            var engine = Add<AdvEngine>(root.transform, "AdvEngine");
            engine.gameObject.AddComponent<ObmeliaCustomCommandManager>();
            var asami = Add<AdvGraphicObjectSpineMecanim>(engine.transform, "Asami");
            asami.skeletonMecanim = asami.gameObject.AddComponent<Spine.Unity.SkeletonMecanim>();
            asami.skeletonMecanim.skeletonDataAsset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
            // The Asami figure's skeleton data gets one animation named smile, and
            // spineAnimationDatas lists the same name, so both sides name a matching animation.
            asami.skeletonMecanim.skeletonDataAsset.GetSkeletonData(true).Animations.Add(new Spine.Animation("smile", 1.5f));
            asami.spineAnimationDatas = new() { new SpineAnimationData { name = "smile" } };
            foreach (var name in new[] { "Mio", "Haruko" })   // the scenarios' other figures that no scene holds while they speak
            {
                var figure = Add<AdvGraphicObjectSpineMecanim>(engine.transform, name);
                figure.skeletonMecanim = figure.gameObject.AddComponent<Spine.Unity.SkeletonMecanim>();
                figure.skeletonMecanim.skeletonDataAsset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
                // Mio and Haruko get an empty skeleton data asset and start inactive, unlike the
                // Asami figure.
                figure.gameObject.SetActive(false);
            }
            root.AddComponent<ScenarioManager>()._advEngine = engine;
            BuildScenarioView(engine);
            root.SetActive(true);
            // The pooler is initialised last, after the root is active and all four pools are
            // listed.
            pooler.Init();
        }

        #endregion

        #region Title

        static void Title()
        {
            var root = Root("Title");
            var canvas = Canvas(root.transform, "Canvas");
            var handler = root.AddComponent<TitleSceneHandler>();
            // The canvas has a GraphicRaycaster because the Canvas helper adds one, and it is the
            // only raycaster the handler gets.
            handler._raycasters = new BaseRaycaster[] { canvas.GetComponent<GraphicRaycaster>() };

            handler._warningPanel = Go(canvas, "Warning");
            handler._warningText = Label(handler._warningPanel.transform, "Text", "");
            handler._logoPanel = Go(canvas, "Logo");
            handler._titlePanel = Go(canvas, "Menu");
            handler._titlePanel.AddComponent<CanvasGroup>().alpha = 0f;
            // The menu starts fully transparent and inactive, while the warning and logo panels
            // are left active.
            handler._titlePanel.SetActive(false);
            handler._newGameButton = TitleButton(handler._titlePanel.transform, "NewGame");
            handler._loadGameButton = TitleButton(handler._titlePanel.transform, "LoadGame");
            handler._galleryButton = TitleButton(handler._titlePanel.transform, "Gallery");
            handler._optionButton = TitleButton(handler._titlePanel.transform, "Option");
            handler._exitButton = TitleButton(handler._titlePanel.transform, "Exit");
            // BuildTitleParts finds the buttons with GetComponentsInChildren under the menu, so it
            // must run after all five TitleButton calls. A button added later would get no click
            // or hover sound and no zoom.
            BuildTitleParts(handler._titlePanel.transform);
            handler._bgmAudioClip = new AudioClip { name = "TitleBgm" };
            handler._ambienceAudioClip = new AudioClip { name = "TitleAmbience" };

            handler._loadUI = LoadUI(canvas);
            handler._galleryUI = Add<GalleryUI>(canvas, "GalleryUI");
            handler._galleryUI._canvasGroup = handler._galleryUI.gameObject.AddComponent<CanvasGroup>();
            handler._galleryUI._titleText = Label(handler._galleryUI.transform, "Title", "");
            handler._optionUI = OptionUI(canvas);

            var director = Add<ScreenDirector>(root.transform, "ScreenDirector");
            director.screenEffector = Add<ScreenEffector>(canvas, "ScreenEffector");
            director.screenEffector._fadeGroup = director.screenEffector.gameObject.AddComponent<CanvasGroup>();
            director.screenEffector._imageScreen = Add<Image>(canvas, "ImageScreen");
            director.screenEffector._imageScreen.gameObject.SetActive(false);
            handler.gameManager = director;
            handler.jumpScriptManager = Add<JumpScriptManager>(root.transform, "JumpScriptManager");

            var popups = Add<PopupOpenProvider>(canvas, "Popups");
            popups._inputNamePopup = InputNamePopup(popups.transform);

            handler._newGameButton.OnClick.AddListener(GallerySceneHandler.DataCheck);
            // OpenUI returns a UniTask, and Forget lets a void listener start it without awaiting.
            handler._loadGameButton.OnClick.AddListener(() => Forget(handler._loadUI.OpenUI()));
            handler._galleryButton.OnClick.AddListener(PlaySceneHandler.EventCheck);
            handler._optionButton.OnClick.AddListener(() => Forget(handler._optionUI.OpenUI()));
            handler._exitButton.OnClick.AddListener(Application.Quit);
            root.SetActive(true);
        }

        static partial void BuildTitleParts(Transform menu);
        static partial void BuildScenarioView(AdvEngine engine);

        static TitleScene.TitleButton TitleButton(Transform parent, string name)
        {
            var button = Add<TitleScene.TitleButton>(parent, name);
            button._interactable = true;
            // Each UnityEvent is created here so that later AddListener calls, such as those in
            // Title and Gallery, have an object to add to.
            button.OnClick = new(); button.OnHover = new(); button.OnLeave = new(); button.OnInteractable = new(); button.OnNotInteractable = new();
            button.label = Label(button.transform, "Label", name);
            return button;
        }

        static LoadUI LoadUI(Transform canvas)
        {
            var ui = Add<LoadUI>(canvas, "LoadUI");
            ui._mainPanel = Go(ui.transform, "Panel");
            ui._titleText = Label(ui._mainPanel.transform, "Title", "");
            // The loop makes three slots, named Slot1 to Slot3 through i + 1. Each slot's button
            // and label are appended in the same pass, so index i in _slotButtons and _slotTexts
            // belongs to the same slot.
            for (int i = 0; i < 3; i++)
            {
                var slot = TitleButton(ui._mainPanel.transform, "Slot" + (i + 1));
                ui._slotButtons.Add(slot);
                ui._slotTexts.Add(slot.label);
            }
            ui._closeButton = TitleButton(ui._mainPanel.transform, "Close");
            // The panel is hidden only after all its children exist, so the load UI starts closed.
            ui._mainPanel.SetActive(false);
            return ui;
        }

        static InputNamePopup InputNamePopup(Transform parent)
        {
            var popup = Add<InputNamePopup>(parent, "InputNamePopup");
            popup._mainPanel = Go(popup.transform, "Panel");
            var panel = popup._mainPanel.transform;
            popup._titleText = Label(panel, "Title", "");
            popup._inputField = Add<InputField>(panel, "NameField");
            popup._inputField.textComponent = Label(popup._inputField.transform, "Text", "");
            // The entered string is discarded, and OnInputFieldEndEdit is called without it.
            popup._inputField.onEndEdit.AddListener(_ => popup.OnInputFieldEndEdit());
            popup._guideText = Label(panel, "Guide", "");
            popup._announceText = Label(panel, "Announce", "");
            var submit = TitleButton(panel, "Submit");
            popup._submitButton = submit;
            popup._submitButtonText = submit.label;
            popup._mainPanel.SetActive(false);
            return popup;
        }

        #endregion

        #region Play

        static void Play()
        {
            var root = Root("Main");
            var canvas = Canvas(root.transform, "Canvas");
            var handler = root.AddComponent<PlaySceneHandler>();
            handler._raycasters = new BaseRaycaster[] { canvas.GetComponent<GraphicRaycaster>() };
            handler._uiParent = canvas.gameObject;
            handler._objectParent = Go(root.transform, "Objects");
            handler._objectCamera = Add<Camera>(root.transform, "ObjectCamera");
            // The play canvas and every raycaster start switched off, so the UI neither shows nor
            // takes clicks until something turns them on again.
            canvas.gameObject.SetActive(false);
            foreach (var r in handler._raycasters) r.enabled = false;

            // One PlayParts carries the root, the canvas and a new PlayManager to every area
            // builder below.
            var parts = new PlayParts { Root = root, Canvas = canvas, Manager = root.AddComponent<PlayManager>() };
            // The call order fixes the order of Manager._managers; for example, BuildYoshikoEvents
            // appends ShrineYoshiko before BuildYoshikoStories appends its HighlightEventStarter.
            // Builders that look up an EventManager under the root return early when none exists
            // yet, so moving a call can drop that builder's events without any error.
            BuildCommonUI(parts);
            BuildMap(parts);
            BuildHotel(parts);
            BuildOutdoorSpots(parts);
            BuildNpcs(parts);
            BuildMiniGames(parts);
            BuildTimeAndSkills(parts);
            BuildItems(parts);
            BuildHeroines(parts);
            BuildMissionsAndEvents(parts);
            BuildFishingAndShops(parts);
            BuildEvents(parts);
            BuildStoryEvents(parts);
            BuildKitchenGames(parts);
            BuildFixGames(parts);
            BuildTakaneRoom(parts);
            BuildHotelPoolRoom(parts);
            BuildHotelKitchenWarehouse(parts);
            BuildLightHouse(parts);
            BuildRabbitHunt(parts);
            BuildDates(parts);
            BuildAsamiEvents(parts);
            BuildTakaneMissions(parts);
            BuildGourmetEvents(parts);
            BuildYoshikoEvents(parts);
            BuildSinariEvents(parts);
            BuildTreasureChain(parts);
            BuildShrineNpcs(parts);
            BuildTreasureMissions(parts);
            BuildAsamiStories(parts);
            BuildYoshikoStories(parts);
            BuildTreasureEvents(parts);
            BuildJulia(parts);
            BuildHotelHelp(parts);
            BuildShiningObjects(parts);
            BuildFirstBeachEnter(parts);
            BuildTalkEvents(parts);
            BuildInsectSpray(parts);
            BuildPeopleAndParts(parts);
            // Activating only after every area builder has run means a builder may still set
            // fields on components an earlier builder added, before any of their Awake methods
            // run.
            root.SetActive(true);
        }

        // What the play scene's area builders share; each area adds its managers to Manager._managers in phase order
        public class PlayParts
        {
            /// <summary>
            /// The inactive scene root. Builders search it with GetComponentInChildren(true),
            /// because a search that skips inactive objects would find nothing here.
            /// </summary>
            public GameObject Root;
            /// <summary>
            /// The play canvas transform, inactive at this point. Builders parent their windows to
            /// it or find paths such as MiniGames/WateringPot/Content/Guide under it.
            /// </summary>
            public Transform Canvas;
            /// <summary>
            /// The PlayManager whose _managers list the area builders append to.
            /// </summary>
            public PlayManager Manager;
        }

        // One builder per area of the game, each in its own file (Scenes.<Area>.cs)
        static partial void BuildCommonUI(PlayParts parts);
        static partial void BuildMap(PlayParts parts);
        static partial void BuildHotel(PlayParts parts);
        static partial void BuildOutdoorSpots(PlayParts parts);
        static partial void BuildNpcs(PlayParts parts);
        static partial void BuildMiniGames(PlayParts parts);
        static partial void BuildTimeAndSkills(PlayParts parts);
        static partial void BuildItems(PlayParts parts);
        static partial void BuildHeroines(PlayParts parts);
        static partial void BuildMissionsAndEvents(PlayParts parts);
        static partial void BuildFishingAndShops(PlayParts parts);
        static partial void BuildEvents(PlayParts parts);
        static partial void BuildStoryEvents(PlayParts parts);
        static partial void BuildKitchenGames(PlayParts parts);
        static partial void BuildFixGames(PlayParts parts);
        static partial void BuildTakaneRoom(PlayParts parts);
        static partial void BuildHotelPoolRoom(PlayParts parts);
        static partial void BuildHotelKitchenWarehouse(PlayParts parts);
        static partial void BuildLightHouse(PlayParts parts);
        static partial void BuildRabbitHunt(PlayParts parts);
        static partial void BuildDates(PlayParts parts);
        static partial void BuildAsamiEvents(PlayParts parts);
        static partial void BuildTakaneMissions(PlayParts parts);
        static partial void BuildGourmetEvents(PlayParts parts);
        static partial void BuildYoshikoEvents(PlayParts parts);
        static partial void BuildSinariEvents(PlayParts parts);
        static partial void BuildTreasureChain(PlayParts parts);
        static partial void BuildShrineNpcs(PlayParts parts);
        static partial void BuildTreasureMissions(PlayParts parts);
        static partial void BuildAsamiStories(PlayParts parts);
        static partial void BuildYoshikoStories(PlayParts parts);
        static partial void BuildTreasureEvents(PlayParts parts);
        static partial void BuildJulia(PlayParts parts);
        static partial void BuildHotelHelp(PlayParts parts);
        static partial void BuildShiningObjects(PlayParts parts);
        static partial void BuildFirstBeachEnter(PlayParts parts);
        static partial void BuildTalkEvents(PlayParts parts);
        static partial void BuildInsectSpray(PlayParts parts);
        static partial void BuildPeopleAndParts(PlayParts parts);

        #endregion

        #region Scenario

        static void Scenario()
        {
            var root = Root("Scenario");
            var handler = root.AddComponent<ScenarioSceneHandler>();
            handler._audioListener = root.AddComponent<AudioListener>();
            handler._lightingManager2D = root.AddComponent<FunkyCode.LightingManager2D>();
            // Reads the engine from ScenarioManager.Instance. The only ScenarioManager made in
            // this class is the one BuildSystem adds, with its _advEngine set there; Narration
            // reads the engine the same way.
            handler._advEngine = ScenarioManager.Instance.Engine;
            var director = Add<ScreenDirector>(root.transform, "ScreenDirector");
            director.loadingScreen = Add<LoadingScreen>(root.transform, "LoadingScreen");
            director.loadingScreen._loadingCursor = Go(director.loadingScreen.transform, "LoadingCursor");
            director.loadingScreen._defaultCursor = Go(director.loadingScreen.transform, "Cursor");
            handler.gameManager = director;
            handler.jumpScriptManager = Add<JumpScriptManager>(root.transform, "JumpScriptManager");
            root.AddComponent<SkySystem.Spine.HAnimationController>();
            root.AddComponent<SkySystem.Spine.CustomStandardInputModule>();
            var eventButton = root.AddComponent<SkySystem.Spine.EventActiveButtonShow>();
            eventButton._activeButton = Go(root.transform, "EventActiveButton");
            root.SetActive(true);
        }

        static void Gallery()
        {
            var root = Root("Gallery");
            var canvas = Canvas(root.transform, "Canvas");
            var ui = Add<GalleryUI>(canvas, "GalleryUI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._titleText = Label(ui.transform, "Title", "");
            ui._view = Add<GalleryView>(ui.transform, "View");
            ui._view.categoryGridPage = Add<UguiCategoryGridPage>(ui._view.transform, "Grid");
            // The grid page holds a single slot, with an Open panel carrying a title label and a
            // Locked panel beside it.
            var slot = Add<GallerySlot>(ui._view.categoryGridPage.transform, "Slot");
            slot._openPanel = Go(slot.transform, "Open");
            Label(slot._openPanel.transform, "Title", "");
            slot._lockPanel = Go(slot.transform, "Locked");
            root.AddComponent<GallerySceneHandler>()._galleryUI = ui;
            var back = TitleButton(canvas, "Back");
            // The back button changes to the title scene through the SceneChangerContainer made in
            // BuildSystem, and Forget starts the returned task without awaiting it.
            back.OnClick.AddListener(() => Forget(SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.TITLE_SCENE)));
            root.SetActive(true);
        }

        static void Narration()
        {
            var root = Root("Narration");
            var canvas = Canvas(root.transform, "Canvas");
            // The narration text comes from the scenario engine's NarrationText parameter. The as
            // string cast turns any non-string value into null instead of throwing.
            Label(canvas, "Text", ScenarioManager.Instance.Engine.Param.GetParameter(ScenarioParamter.NarrationText) as string);
            root.SetActive(true);
        }

        #endregion

        #region Helpers

        // Scene roots are built inactive and switched on at the end, so Awake sees the fields set
        internal static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        internal static GameObject Go(Transform parent, string name)
        {
            // The RectTransform is requested at creation, so objects placed under a canvas are
            // laid out as UI; the same helper also makes non-UI objects.
            var go = new GameObject(name, typeof(RectTransform));
            // Passing false keeps the new object's local position, rotation and scale at their
            // defaults relative to the parent instead of preserving its world placement.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Makes a named child with Go, attaches one component of type T and returns that
        /// component. Its GameObject is reached through .gameObject, as Title and
        /// BuildTreasureMissions do.
        /// </summary>
        internal static T Add<T>(Transform parent, string name) where T : Component => Go(parent, name).AddComponent<T>();

        internal static Transform Canvas(Transform parent, string name)
        {
            var go = Go(parent, name);
            go.AddComponent<Canvas>();
            // This GraphicRaycaster is what Title and Play fetch with GetComponent and store as
            // the handler's only raycaster.
            go.AddComponent<GraphicRaycaster>();
            return go.transform;
        }

        internal static Text Label(Transform parent, string name, string text)
        {
            var label = Add<Text>(parent, name);
            // Returns the Text so callers can store it, as TitleButton does with its label.
            label.text = text;
            return label;
        }

        /// <summary>
        /// UniTask.Forget runs the task without awaiting it, which lets lambdas that return nothing
        /// start an async call.
        /// </summary>
        static void Forget(Cysharp.Threading.Tasks.UniTask task) => task.Forget();

        #endregion
    }
}
