/*
 * Builds the CharacterManager, the three heroines it schedules, and the windows they use. Each
 * heroine is built in a fixed order: Heroine creates her object and bubble and registers her,
 * Bodies adds seven hidden bodies that pick up that bubble, and Pattern adds one child per
 * schedule pattern, using a body from that array. Pattern registers each one in both her table and
 * the manager's, under an ID parsed from its class name. The ID of her sleep pattern becomes her
 * starting pattern. The dialogue helper and yes/no popup go under the UI root when there is one,
 * otherwise under the canvas. The gift window is given to CommonUIManager only if it has none,
 * Takane's talk screen is built hidden, and the manager is finally added to the play manager's
 * list.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CharacterPattern;
using Obmelia.PlayScene.Event.Talk;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The heroines of the play scene: the CharacterManager with Asami, Mio and Takane (each with her bubble, her bodies and
    // her schedule patterns; the schedule moves her from Canvas/Characters to her room), the heroine dialogue helper, the
    // yes/no popup of an interaction, Takane's talk event and the gift window (handed to CommonUIManager; a heroine's bubble
    // menu opens both).
    public static partial class Scenes
    {
        /// <summary>
        /// Order matters: each Bodies call needs her Heroine object, and each Pattern call needs
        /// the array from her Bodies call.
        /// </summary>
        static partial void BuildHeroines(PlayParts parts)
        {
            // Short local aliases, so each Pattern line reads as pattern, body, room; a pattern
            // given no room falls back to SetSectorType.None.
            const CharacterManager.SetSectorType NoShow = CharacterManager.SetSectorType.NoShow, SelfRoom = CharacterManager.SetSectorType.SelfRoom,
                LivingRoom = CharacterManager.SetSectorType.LivingRoom, Kitchen = CharacterManager.SetSectorType.Kitchen, SecondFloor = CharacterManager.SetSectorType.SecondFloor;
            var manager = Add<CharacterManager>(parts.Root.transform, "CharacterManager");
            var characters = Go(parts.Canvas, "Characters").transform;
            // Heroines are created under this parent, and both dictionaries start empty until
            // Heroine and Pattern fill them.
            manager._characterParent = characters;
            manager._characters = new Dictionary<CharacterID, Character>();
            manager._characterPatterns = new Dictionary<CharacterPatternID, ICharacterPattern>();

            // each heroine with her bodies (one per kind, the patterns share them) and every pattern class of hers; the schedule
            // finds a pattern by the room set here (CharacterManager.SetSectorRandomDatas rolls these; NoShow: in bed at night;
            // no room: a mission's or a bathroom/toilet pattern, which the roll never names)
            var asami = Heroine<Heroine>(manager, characters, CharacterID.Asami);
            // The array index follows the type arguments: 0 normal, 1 housework, 2 shower, 3
            // sleep, 4 toilet, 5 cannot-interact, 6 mission body. Every a[...] below picks from
            // that order.
            var a = Bodies<NormalAsamiBody, HouseworkAsamiBody, ShowerAsamiBody, SleepAsamiBody, ToiletAsamiBody, CannotInteractAsamiBody, GameMissionAsamiBody>(asami);
            Pattern<AsamiPattern_Home_AsamiRoom>(manager, asami, a[0], SelfRoom);
            Pattern<AsamiPattern_Home_BathRoom>(manager, asami, a[0]);
            Pattern<AsamiPattern_Home_BathRoom_Washer>(manager, asami, a[1]);
            Pattern<AsamiPattern_Home_Kitchen>(manager, asami, a[0], Kitchen);
            Pattern<AsamiPattern_Home_Kitchen_Mopping>(manager, asami, a[1], Kitchen);
            Pattern<AsamiPattern_Home_Kitchen_WashingDish>(manager, asami, a[1], Kitchen);
            Pattern<AsamiPattern_Home_LivingRoom>(manager, asami, a[0], LivingRoom);
            Pattern<AsamiPattern_Home_LivingRoom_Vacuum>(manager, asami, a[1], LivingRoom);
            Pattern<AsamiPattern_Home_SecondFloor>(manager, asami, a[0], SecondFloor);
            Pattern<AsamiPattern_Home_SecondFloor_Duster>(manager, asami, a[1], SecondFloor);
            Pattern<AsamiPattern_Home_Shower>(manager, asami, a[2]);
            // Pattern returns the ID it registered, and the sleep pattern's ID becomes her first
            // pattern.
            asami._initCharacterPatternId = Pattern<AsamiPattern_Home_Sleep>(manager, asami, a[3], NoShow);
            Pattern<AsamiPattern_Home_Toilet>(manager, asami, a[4]);
            // Her missions use the cannot-interact body (borrow money) or the one mission body,
            // which clam chowder and galaxy star share.
            Pattern<AsamiPattern_Mission_Borrow_Money>(manager, asami, a[5]);
            Pattern<AsamiPattern_Mission_Clam_Chowder>(manager, asami, a[6]);
            Pattern<AsamiPattern_Mission_Galaxy_Star>(manager, asami, a[6]);

            var mio = Heroine<Mio>(manager, characters, CharacterID.Mio);
            var m = Bodies<NormalMioBody, HouseworkMioBody, ShowerMioBody, SleepMioBody, ToiletMioBody, CannotInteractMioBody, BugMissionMioBody>(mio);
            Pattern<MioPattern_Home_BathRoom>(manager, mio, m[0]);
            Pattern<MioPattern_Home_BathRoom_Washer>(manager, mio, m[1]);
            Pattern<MioPattern_Home_Kitchen>(manager, mio, m[0], Kitchen);
            Pattern<MioPattern_Home_Kitchen_WashingDish>(manager, mio, m[1], Kitchen);
            Pattern<MioPattern_Home_LivingRoom>(manager, mio, m[0], LivingRoom);
            Pattern<MioPattern_Home_LivingRoom_Mopping>(manager, mio, m[1], LivingRoom);
            Pattern<MioPattern_Home_LivingRoom_Vacuum>(manager, mio, m[1], LivingRoom);
            Pattern<MioPattern_Home_MioRoom>(manager, mio, m[0], SelfRoom);
            Pattern<MioPattern_Home_SecondFloor>(manager, mio, m[0], SecondFloor);
            Pattern<MioPattern_Home_SecondFloor_Duster>(manager, mio, m[1], SecondFloor);
            Pattern<MioPattern_Home_Shower>(manager, mio, m[2]);
            mio._initCharacterPatternId = Pattern<MioPattern_Home_Sleep>(manager, mio, m[3], NoShow);
            Pattern<MioPattern_Home_Toilet>(manager, mio, m[4]);
            // Find_Rabbit shows the cannot-interact body and KitchenBug shows the bug-mission
            // body; rabbit food and squid porridge reuse her normal body.
            Pattern<MioPattern_Mission_Find_Rabbit>(manager, mio, m[5]);
            Pattern<MioPattern_Mission_KitchenBug>(manager, mio, m[6]);
            Pattern<MioPattern_Mission_Rabbit_Food>(manager, mio, m[0]);
            Pattern<MioPattern_Mission_Squid_Porridge>(manager, mio, m[0]);

            var takane = Heroine<Takane>(manager, characters, CharacterID.Takane);
            (takane.Age, takane.Height, takane.ThreeSize) = (19, 162, "84-58-85");
            var t = Bodies<NormalTakaneBody, HouseworkTakaneBody, ShowerTakaneBody, SleepTakaneBody, ToiletTakaneBody, CannotInteractTakaneBody, FixTVMissionTakaneBody>(takane);
            Pattern<TakanePattern_Home_BathRoom>(manager, takane, t[0]);
            Pattern<TakanePattern_Home_BathRoom_Washer>(manager, takane, t[1]);
            Pattern<TakanePattern_Home_Kitchen>(manager, takane, t[0], Kitchen);
            Pattern<TakanePattern_Home_Kitchen_WashingDish>(manager, takane, t[1], Kitchen);
            Pattern<TakanePattern_Home_LivingRoom>(manager, takane, t[0], LivingRoom);
            Pattern<TakanePattern_Home_LivingRoom_Duster>(manager, takane, t[1], LivingRoom);
            Pattern<TakanePattern_Home_LivingRoom_Vacuum>(manager, takane, t[1], LivingRoom);
            Pattern<TakanePattern_Home_SecondFloor>(manager, takane, t[0], SecondFloor);
            Pattern<TakanePattern_Home_SecondFloor_Mopping>(manager, takane, t[1], SecondFloor);
            Pattern<TakanePattern_Home_Shower>(manager, takane, t[2]);
            // TakanePattern_Home_Sleep reduces to Takane_Home_Sleep, which Pattern maps to
            // CharacterPatternID.Takane_Sleep instead of parsing it.
            takane._initCharacterPatternId = Pattern<TakanePattern_Home_Sleep>(manager, takane, t[3], NoShow);
            // Pattern's other special case stores Takane_Home_TakaneRoom under
            // CharacterPatternID.Normal.
            Pattern<TakanePattern_Home_TakaneRoom>(manager, takane, t[0], SelfRoom);
            Pattern<TakanePattern_Home_Toilet>(manager, takane, t[4]);
            // Her cold mission uses the cannot-interact body, cooking uses housework, and only
            // FixTV uses the mission body.
            Pattern<TakanePattern_Mission_Cold>(manager, takane, t[5]);
            Pattern<TakanePattern_Mission_Cooking>(manager, takane, t[1]);
            Pattern<TakanePattern_Mission_Find_Ring>(manager, takane, t[0]);
            Pattern<TakanePattern_Mission_LivingRoom_FixTV>(manager, takane, t[6]);
            Pattern<TakanePattern_Mission_Watching_TV>(manager, takane, t[0]);

            // windows the heroine code looks up by type (under the UI root when there is one)
            var uiRoot = parts.Root.GetComponentInChildren<UIManager>(true);
            // Without a UIManager, these windows fall back to the canvas itself.
            var uiParent = uiRoot != null ? uiRoot.transform : parts.Canvas;
            Add<DialogueCommon>(uiParent, "DialogueCommon");
            InteractionSelectPopup(uiParent);

            var gift = GiftUI(parts.Canvas);
            var common = parts.Root.GetComponentInChildren<CommonUIManager>(true);
            // A gift window that is already set is kept. Only a present CommonUIManager with an
            // empty slot takes the one just built.
            if (common != null && common._giftUI == null) common._giftUI = gift;

            // Takane's talk event (answer buttons, favour gauge and hearts), played from her bubble's menu
            TalkEvent(parts.Canvas);

            // The manager is added last, after every heroine and pattern is in its dictionaries.
            parts.Manager._managers.Add(manager);
        }

        static NewTakaneTalkEvent_1 TalkEvent(Transform canvas)
        {
            // The talk screen holds one module that carries every part of the talk.
            var talk = Add<NewTakaneTalkEvent_1>(canvas, "TakaneTalk");
            var module = Add<NewTalkEventModule>(talk.transform, "Module");
            talk._module = module;
            module._camera = Add<Camera>(module.transform, "Camera");
            module._whiteImage = Add<Image>(module.transform, "White");
            module._buttonParent = Go(module.transform, "Answers").GetComponent<RectTransform>();
            // One canvas group over the answers parent lets all answer buttons fade or block input
            // together.
            module._buttonCanvasGroup = module._buttonParent.gameObject.AddComponent<CanvasGroup>();
            module._buttonPoolParent = Go(module.transform, "AnswerPool").transform;
            // CreatePrefab runs the callback on the prefab's GameObject, and GetComponent then
            // returns the TalkSelectionButton that the callback added.
            module._buttonPrefab = Resources.CreatePrefab("TalkSelectionButton", go =>
            {
                var selection = go.AddComponent<TalkSelectionButton>();
                go.AddComponent<Animator>();
                selection._clickSound = new AudioClip { name = "TalkClick" };
                selection._buttons = new SerializedDictionary<TalkButtonType, Button>();
                selection._texts = new SerializedDictionary<TalkButtonType, Text>();
                // Each of the three answer types gets a Button named after the type, with a Label
                // child; both are stored under the same key in the two dictionaries.
                foreach (var type in new[] { TalkButtonType.One, TalkButtonType.Two, TalkButtonType.Three })
                {
                    var button = Add<Button>(go.transform, type.ToString());
                    selection._buttons[type] = button;
                    selection._texts[type] = Label(button.transform, "Label", "");
                }
            }).GetComponent<TalkSelectionButton>();

            var panel = Go(module.transform, "Panel").transform;
            // The panel's canvas group covers the bling effect, both sliders and both delta texts,
            // so they show and hide together.
            module._interactPanelCanvasGroup = panel.gameObject.AddComponent<CanvasGroup>();
            module._favorBlingEffect = Go(panel, "Bling").AddComponent<ParticleSystem>();
            module._favorSlider = Add<Slider>(panel, "Favor");
            module._favorSlider.fillRect = Go(module._favorSlider.transform, "Fill").GetComponent<RectTransform>();
            module._favorSlider.image = Add<Image>(module._favorSlider.transform, "Image");
            module._favorDeltaText = Label(panel, "FavorDelta", "");
            // The vitality slider's Background, Fill and Gauge children are only placed; none of
            // them is assigned to the slider here.
            module._vitalitySlider = Add<Slider>(panel, "Vitality");
            Go(module._vitalitySlider.transform, "Background");
            Go(module._vitalitySlider.transform, "Fill");
            Add<Image>(module._vitalitySlider.transform, "Gauge").material = new Material((Shader)null);
            // The slider's minimum stays at 0, and vitality starts at 10, the same as the slider's
            // maximum.
            module._vitalitySlider.maxValue = 10;
            module._vitality = 10;
            module._vitalityDeltaText = Label(panel, "VitalityDelta", "");
            module._endButton = Add<Button>(module.transform, "End");   // shown when the panel hides at the talk's end
            Label(module._endButton.transform, "Label", "End");
            module._endButton.gameObject.SetActive(false);
            // No setup callback is passed; the prefab is made with a SpriteRenderer, and that
            // renderer is what the module copies for hearts.
            module._heartPrefab = Resources.CreatePrefab("Heart", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            module._heartParent = Go(module.transform, "Hearts").transform;
            module._shakeSound = new AudioClip { name = "TalkShake" };
            module._increaseClip = new AudioClip { name = "TalkFavor" };
            module._heartClip = new AudioClip { name = "TalkHeart" };
            // The half-body view drives a SkeletonAnimation that lives on a sibling Skeleton
            // object, not on the view itself.
            Add<TalkCharacterView>(module.transform, "HalfBody").SkeletonAnimation = Go(module.transform, "Skeleton").AddComponent<SkeletonAnimation>();
            talk.gameObject.SetActive(false);   // her talk's screen shows while she talks
            return talk;
        }

        /// <summary>
        /// Her bubble: a sprite, one object per bubble type and an event marker, all hidden at
        /// first.
        /// </summary>
        static CharacterBubble HeroineBubble(Transform parent)
        {
            var bubble = Add<CharacterBubble>(parent, "Bubble");
            bubble._bubbleSpriteRenderer = bubble.gameObject.AddComponent<SpriteRenderer>();
            bubble._typeObjects = new SerializedDictionary<CharacterBubbleType, GameObject>();
            // Five types, each keyed to a label object named and labelled with the type's name.
            foreach (var type in new[] { CharacterBubbleType.TalkAble, CharacterBubbleType.GiftReaction, CharacterBubbleType.GameMission, CharacterBubbleType.Slap, CharacterBubbleType.DateSpecial })
                bubble._typeObjects[type] = Label(bubble.transform, type.ToString(), type.ToString()).gameObject; // the bubble's picture
            bubble.EventBubble = Go(bubble.transform, "Event");
            // The event marker and the bubble itself start hidden.
            bubble.EventBubble.SetActive(false);
            bubble.gameObject.SetActive(false);
            return bubble;
        }

        // A heroine under Canvas/Characters (her schedule moves her to the set point of her room) with her bubble
        static T Heroine<T>(CharacterManager manager, Transform parent, CharacterID id) where T : Heroine
        {
            // The object is named after the ID, for example "Asami".
            var heroine = Add<T>(parent, id.ToString());
            heroine.CharacterID = id;
            heroine.Canvas = heroine.gameObject.AddComponent<Canvas>();
            heroine.PointImage = Go(heroine.transform, "Point");
            // The point marker starts hidden.
            heroine.PointImage.SetActive(false);
            heroine.sr = heroine.gameObject.AddComponent<SpriteRenderer>();
            // The bubble must exist before Bodies runs, because Bodies finds it by searching her
            // children.
            HeroineBubble(heroine.transform);
            // The indexer replaces an earlier heroine with the same ID instead of throwing.
            manager._characters[id] = heroine;
            return heroine;
        }

        // Her bodies, hidden until a pattern shows one
        static CharacterBodyBase[] Bodies<TNormal, THousework, TShower, TSleep, TToilet, TCannotInteract, TMission>(Character character)
            where TNormal : CharacterBodyBase where THousework : CharacterBodyBase where TShower : CharacterBodyBase where TSleep : CharacterBodyBase
            where TToilet : CharacterBodyBase where TCannotInteract : CharacterBodyBase where TMission : CharacterBodyBase
        {
            // Seven bodies in a fixed order; callers index this array by that order.
            var bodies = new CharacterBodyBase[]
            {
                Add<TNormal>(character.transform, "NormalBody"), Add<THousework>(character.transform, "HouseworkBody"), Add<TShower>(character.transform, "ShowerBody"),
                Add<TSleep>(character.transform, "SleepBody"), Add<TToilet>(character.transform, "ToiletBody"), Add<TCannotInteract>(character.transform, "CannotInteractBody"),
                Add<TMission>(character.transform, "MissionBody"),
            };
            foreach (var body in bodies)
            {
                // The ID is copied from the heroine, so Heroine must already have set it.
                body.CharacterID = character.CharacterID;
                // Passing true finds the hidden bubble, and since the bodies carry no bubble
                // themselves, the search returns hers.
                body._bubble = character.GetComponentInChildren<CharacterBubble>(true);
                Label(body.transform, "Figure", character.CharacterID.ToString()); // her figure (a sprite in Unity): look shows who stands where
                // Each body stays hidden until a pattern shows it.
                body.gameObject.SetActive(false);
            }
            // Until a pattern chooses another, her current body is the normal one.
            character._body = bodies[0];
            return bodies;
        }

        // A pattern of hers (its ID named after its class) with the body it shows and the room the schedule finds it in
        static CharacterPatternID Pattern<T>(CharacterManager manager, Character character, CharacterBodyBase body,
            CharacterManager.SetSectorType room = CharacterManager.SetSectorType.None) where T : CharacterPatternBase
        {
            // For example, AsamiPattern_Mission_Clam_Chowder becomes Asami_Mission_Clam_Chowder.
            // Replace removes every occurrence of "Pattern" in the class name.
            var name = typeof(T).Name.Replace("Pattern", "");
            // Enum.Parse throws ArgumentException when no member has that name, so apart from the
            // two mapped cases, every pattern class name must match an ID.
            var id = name switch { "Takane_Home_Sleep" => CharacterPatternID.Takane_Sleep, "Takane_Home_TakaneRoom" => CharacterPatternID.Normal, _ => System.Enum.Parse<CharacterPatternID>(name) };
            // The pattern object is named with the reduced name, as a child of her object.
            var pattern = Add<T>(character.transform, name);
            pattern._characterBody = body;
            pattern._character = character;
            pattern._setSectorType = room;
            // The same pattern goes into her table and the manager's under one ID; the indexers
            // let a repeated ID replace the earlier pattern.
            character.CharacterPatterns[id] = pattern;
            manager._characterPatterns[id] = pattern;
            return id;
        }

        static InteractionSelectPopup InteractionSelectPopup(Transform parent)
        {
            // Yes and No buttons with labels, hidden until an interaction asks.
            var popup = Add<InteractionSelectPopup>(parent, "InteractionSelectPopup");
            popup._yesButton = Add<Button>(popup.transform, "Yes");
            Label(popup._yesButton.transform, "Label", "Yes");
            popup._noButton = Add<Button>(popup.transform, "No");
            Label(popup._noButton.transform, "Label", "No");
            popup.gameObject.SetActive(false);
            return popup;
        }

        // The gift window: a line of gift slots (a prefab the pool copies) and the info panel with the Gift button
        static GiftUI GiftUI(Transform canvas)
        {
            var ui = Add<GiftUI>(canvas, "GiftUI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._dimImage = Add<Image>(ui.transform, "Dim");
            ui._closeButton = Add<Button>(ui.transform, "Close");
            Label(ui._closeButton.transform, "Label", "Close");
            // Close hands the CloseUI call to Forget without awaiting it, so the click handler
            // returns at once.
            ui._closeButton.onClick.AddListener(() => Forget(ui.CloseUI()));
            ui._lineParent = Go(ui.transform, "Lines").GetComponent<RectTransform>();
            ui._linePoolParent = Go(ui.transform, "LinePool").transform;
            ui._emptyInfo = Go(ui.transform, "Empty");
            ui._emptyInfoText = Label(ui._emptyInfo.transform, "Text", "");
            // Slot lines are built once as a prefab; GetComponent returns the GiftSlotLine that
            // the callback added.
            ui._slotLinePrefab = Resources.CreatePrefab("GiftSlotLine", line =>
            {
                var slotLine = line.AddComponent<GiftSlotLine>();
                slotLine.CanvasGroup = line.AddComponent<CanvasGroup>();
                // Four slots per line, named Slot1 to Slot4.
                slotLine._slots = new GiftSlot[4];
                for (int i = 0; i < slotLine._slots.Length; i++)
                {
                    var slot = Add<GiftSlot>(line.transform, "Slot" + (i + 1));
                    // Each slot starts interactable, with its select, disable and item images and
                    // an empty amount text.
                    slot._interactable = true;
                    slot._selectImage = Add<Image>(slot.transform, "Select");
                    slot._disableImage = Add<Image>(slot.transform, "Disable");
                    slot._image = Add<Image>(slot.transform, "Image");
                    slot._amountText = Label(slot.transform, "Amount", "");
                    slotLine._slots[i] = slot;
                }
            }).GetComponent<GiftSlotLine>();

            var info = Add<GiftInfo>(ui.transform, "Info");
            // The info panel keeps a back-reference to its window, and the window keeps the panel
            // in _giftInfo.
            info._giftUI = ui;
            info._itemNameText = Label(info.transform, "Name", "");
            info._itemImage = Add<Image>(info.transform, "Image");
            info._itemDescriptionText = Label(info.transform, "Description", "");
            info._currentFavorSlider = Add<Slider>(info.transform, "CurrentFavor");
            info._afterFavorSlider = Add<Slider>(info.transform, "AfterFavor");
            info._giftButton = Add<AdvButton>(info.transform, "Gift");
            // The Gift button starts interactable.
            info._giftButton._interactable = true;
            info._giftButtonText = Label(info._giftButton.transform, "Label", "Gift");
            ui._giftInfo = info;
            // The whole window starts hidden.
            ui.gameObject.SetActive(false);
            return ui;
        }
    }
}
