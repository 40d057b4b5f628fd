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
    // The heroines of the play scene: the CharacterManager with Takane (her bubble, a sleeping and a normal body,
    // one schedule pattern for each) under Canvas/Characters, the heroine dialogue helper, the yes/no popup of an
    // interaction and the gift window (handed to CommonUIManager, opened for Takane by Canvas/GiftButton).
    public static partial class Scenes
    {
        static partial void BuildHeroines(PlayParts parts)
        {
            var manager = Add<CharacterManager>(parts.Root.transform, "CharacterManager");
            var characters = Go(parts.Canvas, "Characters").transform;
            manager._characterParent = characters;
            manager._characters = new Dictionary<CharacterID, Character>();
            manager._characterPatterns = new Dictionary<CharacterPatternID, ICharacterPattern>();

            var takane = Add<Takane>(characters, "Takane");
            takane.CharacterID = CharacterID.Takane;
            takane.Age = 19;
            takane.Height = 162;
            takane.ThreeSize = "84-58-85";
            takane.Canvas = takane.gameObject.AddComponent<Canvas>();
            takane.PointImage = Go(takane.transform, "Point");
            takane.PointImage.SetActive(false);
            takane.sr = takane.gameObject.AddComponent<SpriteRenderer>();
            var bubble = HeroineBubble(takane.transform);

            // the save starts her asleep (Takane_Sleep); the schedule moves her to the normal pattern by day
            var sleep = HeroinePattern<SleepTakaneBody>(takane, bubble, "Sleep");
            var normal = HeroinePattern<NormalTakaneBody>(takane, bubble, "Normal");
            takane.CharacterPatterns = new Dictionary<CharacterPatternID, CharacterPatternBase> { { CharacterPatternID.Takane_Sleep, sleep }, { CharacterPatternID.Normal, normal } };
            foreach (var pair in takane.CharacterPatterns) manager._characterPatterns[pair.Key] = pair.Value;
            takane._body = normal.CharacterBody;
            takane._initCharacterPatternId = CharacterPatternID.Takane_Sleep;
            manager._characters[CharacterID.Takane] = takane;

            // windows the heroine code looks up by type (under the UI root when there is one)
            var uiRoot = parts.Root.GetComponentInChildren<UIManager>(true);
            var uiParent = uiRoot != null ? uiRoot.transform : parts.Canvas;
            Add<DialogueCommon>(uiParent, "DialogueCommon");
            InteractionSelectPopup(uiParent);

            var gift = GiftUI(parts.Canvas);
            var common = parts.Root.GetComponentInChildren<CommonUIManager>(true);
            if (common != null && common._giftUI == null) common._giftUI = gift;
            var giftButton = Add<Button>(parts.Canvas, "GiftButton");
            Label(giftButton.transform, "Label", "Gift");
            giftButton.onClick.AddListener(() => gift.SelectGift(CharacterID.Takane).Forget());

            // Takane's talk event (answer buttons, favour gauge and hearts), started by Canvas/TalkButton
            var talk = TalkEvent(parts.Canvas);
            var talkButton = Add<Button>(parts.Canvas, "TalkButton");
            Label(talkButton.transform, "Label", "Talk");
            talkButton.onClick.AddListener(() => talk.Play(false).Forget());

            parts.Manager._managers.Add(manager);
        }

        static NewTakaneTalkEvent_1 TalkEvent(Transform canvas)
        {
            var talk = Add<NewTakaneTalkEvent_1>(canvas, "TakaneTalk");
            var module = Add<NewTalkEventModule>(talk.transform, "Module");
            talk._module = module;
            module._camera = Add<Camera>(module.transform, "Camera");
            module._whiteImage = Add<Image>(module.transform, "White");
            module._buttonParent = Go(module.transform, "Answers").GetComponent<RectTransform>();
            module._buttonCanvasGroup = module._buttonParent.gameObject.AddComponent<CanvasGroup>();
            module._buttonPoolParent = Go(module.transform, "AnswerPool").transform;
            module._buttonPrefab = Resources.CreatePrefab("TalkSelectionButton", go =>
            {
                var selection = go.AddComponent<TalkSelectionButton>();
                go.AddComponent<Animator>();
                selection._clickSound = new AudioClip { name = "TalkClick" };
                selection._buttons = new SerializedDictionary<TalkButtonType, Button>();
                selection._texts = new SerializedDictionary<TalkButtonType, Text>();
                foreach (var type in new[] { TalkButtonType.One, TalkButtonType.Two, TalkButtonType.Three })
                {
                    var button = Add<Button>(go.transform, type.ToString());
                    selection._buttons[type] = button;
                    selection._texts[type] = Label(button.transform, "Label", "");
                }
            }).GetComponent<TalkSelectionButton>();

            var panel = Go(module.transform, "Panel").transform;
            module._interactPanelCanvasGroup = panel.gameObject.AddComponent<CanvasGroup>();
            module._favorBlingEffect = Go(panel, "Bling").AddComponent<ParticleSystem>();
            module._favorSlider = Add<Slider>(panel, "Favor");
            module._favorSlider.fillRect = Go(module._favorSlider.transform, "Fill").GetComponent<RectTransform>();
            module._favorSlider.image = Add<Image>(module._favorSlider.transform, "Image");
            module._favorDeltaText = Label(panel, "FavorDelta", "");
            module._vitalitySlider = Add<Slider>(panel, "Vitality");
            Go(module._vitalitySlider.transform, "Background");
            Go(module._vitalitySlider.transform, "Fill");
            Add<Image>(module._vitalitySlider.transform, "Gauge").material = new Material((Shader)null);
            module._vitalitySlider.maxValue = 10;
            module._vitality = 10;
            module._vitalityDeltaText = Label(panel, "VitalityDelta", "");
            module._endButton = Add<Button>(panel, "End");
            Label(module._endButton.transform, "Label", "End");
            module._endButton.gameObject.SetActive(false);
            module._heartPrefab = Resources.CreatePrefab("Heart", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            module._heartParent = Go(module.transform, "Hearts").transform;
            module._shakeSound = new AudioClip { name = "TalkShake" };
            module._increaseClip = new AudioClip { name = "TalkFavor" };
            module._heartClip = new AudioClip { name = "TalkHeart" };
            Add<TalkCharacterView>(module.transform, "HalfBody").SkeletonAnimation = Go(module.transform, "Skeleton").AddComponent<SkeletonAnimation>();
            return talk;
        }

        static CharacterBubble HeroineBubble(Transform parent)
        {
            var bubble = Add<CharacterBubble>(parent, "Bubble");
            bubble._bubbleSpriteRenderer = bubble.gameObject.AddComponent<SpriteRenderer>();
            bubble._typeObjects = new SerializedDictionary<CharacterBubbleType, GameObject>();
            foreach (var type in new[] { CharacterBubbleType.TalkAble, CharacterBubbleType.GiftReaction, CharacterBubbleType.GameMission, CharacterBubbleType.Slap, CharacterBubbleType.DateSpecial })
                bubble._typeObjects[type] = Go(bubble.transform, type.ToString());
            bubble.EventBubble = Go(bubble.transform, "Event");
            bubble.EventBubble.SetActive(false);
            bubble.gameObject.SetActive(false);
            return bubble;
        }

        // A schedule pattern of Takane with its body (the bodies stand under her, hidden until her pattern shows one)
        static CharacterPatternBase HeroinePattern<TBody>(Character character, CharacterBubble bubble, string name) where TBody : CharacterBodyBase
        {
            var body = Add<TBody>(character.transform, name + "Body");
            body.CharacterID = character.CharacterID;
            body._bubble = bubble;
            body.gameObject.SetActive(false);
            var pattern = Add<TakanePattern_Home_TakaneRoom>(character.transform, name + "Pattern");
            pattern._characterBody = body;
            pattern._character = character;
            return pattern;
        }

        static InteractionSelectPopup InteractionSelectPopup(Transform parent)
        {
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
            ui._closeButton.onClick.AddListener(() => Forget(ui.CloseUI()));
            ui._lineParent = Go(ui.transform, "Lines").GetComponent<RectTransform>();
            ui._linePoolParent = Go(ui.transform, "LinePool").transform;
            ui._emptyInfo = Go(ui.transform, "Empty");
            ui._emptyInfoText = Label(ui._emptyInfo.transform, "Text", "");
            ui._slotLinePrefab = Resources.CreatePrefab("GiftSlotLine", line =>
            {
                var slotLine = line.AddComponent<GiftSlotLine>();
                slotLine.CanvasGroup = line.AddComponent<CanvasGroup>();
                slotLine._slots = new GiftSlot[4];
                for (int i = 0; i < slotLine._slots.Length; i++)
                {
                    var slot = Add<GiftSlot>(line.transform, "Slot" + (i + 1));
                    slot._interactable = true;
                    slot._selectImage = Add<Image>(slot.transform, "Select");
                    slot._disableImage = Add<Image>(slot.transform, "Disable");
                    slot._image = Add<Image>(slot.transform, "Image");
                    slot._amountText = Label(slot.transform, "Amount", "");
                    slotLine._slots[i] = slot;
                }
            }).GetComponent<GiftSlotLine>();

            var info = Add<GiftInfo>(ui.transform, "Info");
            info._giftUI = ui;
            info._itemNameText = Label(info.transform, "Name", "");
            info._itemImage = Add<Image>(info.transform, "Image");
            info._itemDescriptionText = Label(info.transform, "Description", "");
            info._currentFavorSlider = Add<Slider>(info.transform, "CurrentFavor");
            info._afterFavorSlider = Add<Slider>(info.transform, "AfterFavor");
            info._giftButton = Add<AdvButton>(info.transform, "Gift");
            info._giftButton._interactable = true;
            info._giftButtonText = Label(info._giftButton.transform, "Label", "Gift");
            ui._giftInfo = info;
            ui.gameObject.SetActive(false);
            return ui;
        }
    }
}
