/*
 * Builds the play canvas's common UI. UIManager goes on the canvas and a CommonUIManager goes on a
 * CommonUI child. Under that child come the HUD, dialogue, menu, setting, save, option, heroine
 * info, notice and popup windows. Each builder wires one component's serialized fields to new
 * children and usually leaves the window or its main panel inactive. UIButton and PopupButton add
 * a label and the click and hover sound players. Popup builds the fade group, dim button and
 * content panel that every closable popup shares. Pools hold one prefab under an inactive Pool
 * child. The components needing manager calls are then added to the play manager's list.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace Obmelia.Host
{
    // The play scene's common UI under Canvas/CommonUI: the HUD (costs, settings button, bottom bar), dialogue and
    // half-body windows, interaction menus, settings / save / option windows, notices, the favour and new-content
    // popups, and the popups (1 button, 2 buttons, input field, selection, message). UIManager sits on the Canvas.
    // Area windows (time, inventory, missions, rewards, gifts ...) are handed to CommonUIManager by the area builders.
    public static partial class Scenes
    {
        static partial void BuildCommonUI(PlayParts parts)
        {
            // UIManager sits on the canvas itself, so UIRecord, added by name further down, is
            // looked up from the same canvas.
            parts.Canvas.gameObject.AddComponent<UIManager>();
            var common = Add<CommonUIManager>(parts.Canvas, "CommonUI");
            var t = common.transform;

            common._mainPanel = Go(t, "HUD");
            var hud = common._mainPanel.transform;
            common._costPanel = Go(hud, "Cost");
            common._currentAPText = Label(common._costPanel.transform, "AP", "");
            common._maxAPText = Label(common._costPanel.transform, "MaxAP", "");
            common._currentVitalityText = Label(common._costPanel.transform, "Vitality", "");
            common._maxVitalityText = Label(common._costPanel.transform, "MaxVitality", "");
            common._currentGoldText = Label(common._costPanel.transform, "Gold", "");
            common._settingUIButton = UIButton(hud, "SettingButton", "Setting");
            // The settings button is the only HUD button wired here; its click calls
            // ShowSettingUI.
            common._settingUIButton.onClick.AddListener(common.ShowSettingUI);
            common._bottomButtonUI = BottomBar(hud);

            common._halfBodyUI = HalfBodyUI(t);
            // HalfBodyPrefabs adds no children; it registers resource entries that HalfBodyUI
            // loads later by name.
            HalfBodyPrefabs();
            common._dialogueUI = DialogueUI(t);
            common._heroineDialogueUI = HeroineDialogueUI(t);
            // One builder serves both menus, and the type argument picks list entries or bubble
            // entries.
            common._interactionUI = InteractionUI<InteractionButton>(t, "InteractionUI");
            common._bubbleInteractionUI = InteractionUI<BubbleInteractionButton>(t, "BubbleInteractionUI");
            common._settingUI = SettingUI(t);
            common._saveUI = SaveUI(t);
            common._optionUI = OptionUI(t);
            common._heroineInfoUI = HeroineInfoUI(t, common);
            common._noticeUI = NoticeUI(t);
            common._heroineFavorPopup = HeroineFavorPopup(t);
            common._newContentUI = NewContentUI(t);
            common._inputNamePopup = InputNamePopup(t);

            // Only the alert and message popups are stored on PopupManager. The two-button, input
            // and selection popups are kept in locals just long enough to reach the manager list
            // below.
            var popups = Add<PopupManager>(t, "Popups");
            popups._alertPopup = Button1Popup(popups.transform);
            popups._messagePopup = MessagePopup(popups.transform);
            var button2 = Button2Popup(popups.transform);
            var input = InputFieldPopup(popups.transform);
            var selection = SelectionPopup(popups.transform);

            Add<UIRecord>(parts.Canvas, nameof(UIName.UIRecord)); // UIManager.GetUI<UIRecord>(UIName.UIRecord) finds it by name
            Add<EffectManager>(parts.Root.transform, "Effects");
            // The play root must already have an ObjectCamera child, or the .gameObject call fails
            // on the null that Find returns.
            CameraRig(parts.Root.transform.Find("ObjectCamera").gameObject);

            // These 14 components go to the play manager. The dialogue windows, interaction menus,
            // favour popup and name popup are built but left out of this list.
            parts.Manager._managers.AddRange(new MonoBehaviour[]
            {
                common, common._bottomButtonUI, common._halfBodyUI, common._noticeUI, common._settingUI, common._saveUI,
                common._optionUI, common._heroineInfoUI, common._newContentUI, popups._alertPopup, popups._messagePopup, button2, input, selection,
            });
        }

        // The play camera follows with ProCamera2D; the wheel zooms it, the cursor sets its pan limits
        static void CameraRig(GameObject camera)
        {
            camera.GetComponent<Camera>().orthographicSize = 7f;   // the home's view, where play starts (Home.cs:191): the zoom starts from it
            camera.AddComponent<ProCamera2D>();
            // The numeric boundaries component is present but switched off.
            camera.AddComponent<ProCamera2DNumericBoundaries>().UseNumericBoundaries = false;
            var zoom = camera.AddComponent<ZoomableObject>();
            (zoom._maxZoomInAmount, zoom._maxZoomOutAmount) = (0.5f, 0.5f);
            camera.AddComponent<CursorMoverObject>()._watchPoint = camera.transform; // reset with the cursor at the camera's centre
        }

        // A button with its label, a hover and a click sound
        static Button UIButton(Transform parent, string name, string label)
        {
            // The label is a child named Label, so the button's path and its caption's path differ
            // by "/Label".
            var button = Add<Button>(parent, name);
            Label(button.transform, "Label", label);
            Sounds(button.gameObject);
            return button;
        }

        static void Sounds(GameObject go)
        {
            // Each player gets its own clip object, named ClickSE or HoverSE, so played sounds can
            // be told apart by name.
            go.AddComponent<ClickSoundPlayer>()._audioClip = new AudioClip { name = "ClickSE" };
            go.AddComponent<HoverSoundPlayer>()._audioClip = new AudioClip { name = "HoverSE" };
        }

        static T PopupButton<T>(Transform parent, string name, out Text label) where T : AdvButton
        {
            var button = Add<T>(parent, name);
            // AdvButton is not a UGUI Button, so it is made interactable here; Look still lists it
            // as a button through its own AdvButton check.
            button._interactable = true;
            // The label goes out to the caller, which usually stores it straight into a text
            // field.
            label = Label(button.transform, "Label", "");
            Sounds(button.gameObject);
            return button;
        }

        static BottomButtonUI BottomBar(Transform parent)
        {
            var ui = Add<BottomButtonUI>(parent, "BottomBar");
            ui._mainPanel = Go(ui.transform, "Panel");
            // Each bottom button gets its rect transform, icon, label, a UGUI Button for clicks
            // and a badge image, all under the bar's Panel.
            BottomButton Make(string name)
            {
                var b = Add<BottomButton>(ui._mainPanel.transform, name);
                b._rectTransform = b.GetComponent<RectTransform>();
                b._iconTransform = Go(b.transform, "Icon").transform;
                b.Text = Label(b.transform, "Label", "");
                b._textRectTransform = b.Text.GetComponent<RectTransform>();
                b.Button = b.gameObject.AddComponent<Button>();
                b._badge = Add<Image>(b.transform, "Badge");
                // The badge image is disabled, so no badge shows until something enables it.
                b._badge.enabled = false;
                Sounds(b.gameObject);
                return b;
            }
            ui._inventoryButton = Make("Inventory");
            ui._heroineInfoButton = Make("Heroine");
            ui._missionButton = Make("Mission");
            ui._fishIllustrationButton = Make("FishBook");
            ui._skillButton = Make("Skill");
            return ui;
        }

        static HalfBodyUI HalfBodyUI(Transform parent)
        {
            var ui = Add<HalfBodyUI>(parent, "HalfBodyUI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._dimImage = Go(ui.transform, "Dim");
            ui._dimImage.SetActive(false);
            // Three parents are keyed by position, and each child is named after its enum value
            // (Left, Center, Right).
            ui._halfBodyParents = new SerializedDictionary<HalfBodyPosition, Transform>();
            foreach (var position in new[] { HalfBodyPosition.Left, HalfBodyPosition.Center, HalfBodyPosition.Right })
                ui._halfBodyParents[position] = Go(ui.transform, position.ToString()).transform;
            return ui;
        }

        // The heroines' half bodies, loaded by HalfBodyUI as "<name>_<emotion>": hidden and transparent until shown
        static void HalfBodyPrefabs()
        {
            // Three heroines times two emotions gives six prefabs. Asami with Normal registers
            // ".../HalfBody/Asami_Normal" holding a prefab named "Asami_Normal".
            foreach (var id in new[] { CharacterID.Asami, CharacterID.Mio, CharacterID.Takane })
                foreach (var emotion in new[] { HalfBodyEmotion.Normal, HalfBodyEmotion.Basic })
                    Resources.Register($"Assets_Resources/_Folder/Prefabs/UI/PlayScene/HalfBody/{id}_{emotion}", Resources.CreatePrefab($"{id}_{emotion}", go =>
                    {
                        var body = go.AddComponent<HalfBody>();
                        body._image = go.AddComponent<Image>();
                        // Alpha 0 makes the image fully transparent, and the prefab starts
                        // inactive.
                        body._image.color = new Color(1, 1, 1, 0);
                        go.SetActive(false);
                    }));
        }

        static DialogueUI DialogueUI(Transform parent)
        {
            var ui = Add<DialogueUI>(parent, "DialogueUI");
            ui._mainPanel = Go(ui.transform, "Panel");
            ui._namePanel = Go(ui._mainPanel.transform, "Name");
            ui._nameText = Label(ui._namePanel.transform, "Text", "");
            // The canvas group sits on the Line child and the novel text sits under it, so fading
            // the group fades only the line, not the name panel.
            ui._textCanvasGroup = Go(ui._mainPanel.transform, "Line").AddComponent<CanvasGroup>();
            ui._text = Add<UguiNovelText>(ui._textCanvasGroup.transform, "Text");
            ui._nextIcon = Go(ui._mainPanel.transform, "Next");
            // The dialogue window starts inactive as a whole, name panel and next icon included.
            ui.gameObject.SetActive(false);
            return ui;
        }

        static HeroineDialogueUI HeroineDialogueUI(Transform parent)
        {
            var ui = Add<HeroineDialogueUI>(parent, "HeroineDialogueUI");
            ui._mainPanel = Go(ui.transform, "Panel");
            ui._canvasGroup = ui._mainPanel.AddComponent<CanvasGroup>();
            ui._text = Add<UguiNovelText>(ui._mainPanel.transform, "Text");
            ui._nextIcon = Go(ui._mainPanel.transform, "Next");
            ui.gameObject.SetActive(false);
            return ui;
        }

        // A menu of entries (list or bubbles), picked by clicking an entry; the dim image cancels
        static InteractionUI InteractionUI<T>(Transform parent, string name) where T : InteractionButton
        {
            var ui = Add<InteractionUI>(parent, name);
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._mainPanel = Go(ui.transform, "Panel");
            ui._dimImageButton = Add<Button>(ui._mainPanel.transform, "Dim");
            ui._selectionParent = Go(ui._mainPanel.transform, "Selections").GetComponent<RectTransform>();
            ui._selectionPoolParent = Go(ui.transform, "Pool").transform;
            // The pool parent is inactive, so the selection prefab below it never shows. Live
            // entries belong under Selections.
            ui._selectionPoolParent.gameObject.SetActive(false);
            var prefab = Add<T>(ui._selectionPoolParent, "Selection");
            prefab.RectTransform = prefab.GetComponent<RectTransform>();
            prefab._text = Label(prefab.transform, "Label", "");
            prefab._buttonImage = prefab.gameObject.AddComponent<Image>();
            // The bubble variant reuses its button image as its bubble, so both fields point at
            // one Image.
            if (prefab is BubbleInteractionButton bubble) bubble._bubble = prefab._buttonImage;
            Sounds(prefab.gameObject);
            ui._selectionPrefab = prefab;
            // Only the main panel is hidden; the menu's root and canvas group stay active.
            ui._mainPanel.SetActive(false);
            return ui;
        }

        static SettingUI SettingUI(Transform parent)
        {
            var ui = Add<SettingUI>(parent, "SettingUI");
            // Each button starts with an empty label, which GetComponentInChildren(true) then
            // finds even if it is inactive.
            ui._saveButton = UIButton(ui.transform, "Save", "");
            ui._saveButtonText = ui._saveButton.GetComponentInChildren<Text>(true);
            ui._optionButton = UIButton(ui.transform, "Option", "");
            ui._optionButtonText = ui._optionButton.GetComponentInChildren<Text>(true);
            ui._goTitleButton = UIButton(ui.transform, "GoTitle", "");
            ui._goTitleButtonText = ui._goTitleButton.GetComponentInChildren<Text>(true);
            // The Close button is not stored; its click alone connects it to OnCloseRequest.
            UIButton(ui.transform, "Close", "Close").onClick.AddListener(ui.OnCloseRequest);
            ui.gameObject.SetActive(false);
            return ui;
        }

        static SaveUI SaveUI(Transform parent)
        {
            var ui = Add<SaveUI>(parent, "SaveUI");
            ui._mainPanel = Go(ui.transform, "Panel");
            // The three slots are named Slot1 to Slot3, with i + 1 making the names start at one,
            // and the out label is discarded.
            for (int i = 0; i < 3; i++)
            {
                var slot = PopupButton<LoadSlot>(ui._mainPanel.transform, "Slot" + (i + 1), out _);
                // The slot reuses the ClickSoundPlayer that PopupButton added rather than adding a
                // second one.
                slot._soundPlayer = slot.GetComponent<ClickSoundPlayer>();
                slot._autoSavePanel = Go(slot.transform, "Auto");
                // Only the auto-save panel starts hidden; Empty (showing "---") and Content are
                // both active when built.
                slot._autoSavePanel.SetActive(false);
                slot._emptyPanel = Go(slot.transform, "Empty");
                Label(slot._emptyPanel.transform, "Text", "---");
                slot._contentPanel = Go(slot.transform, "Content");
                var content = slot._contentPanel.transform;
                slot._slotIndexText = Label(content, "Index", "");
                slot._nameText = Label(content, "Name", "");
                slot._dayText = Label(content, "Day", "");
                slot._haveGoldText = Label(content, "Gold", "");
                slot._savedTimeText = Label(content, "Time", "");
                ui._slots.Add(slot);
            }
            // The Close button is stored on SaveUI but, unlike the setting window's, no listener
            // is added here.
            ui._closeButton = UIButton(ui._mainPanel.transform, "Close", "Close");
            ui.gameObject.SetActive(false);
            return ui;
        }

        /// <summary>
        /// The option window is not deactivated here, unlike the other windows.
        /// </summary>
        static OptionUI OptionUI(Transform parent)
        {
            var ui = Add<OptionUI>(parent, "OptionUI");
            var t = ui.transform;
            ui._dimImageButton = Add<Button>(t, "Dim");
            ui._dimImage = ui._dimImageButton.gameObject.AddComponent<Image>();
            ui._languageText = Label(t, "LanguageTitle", "");
            ui._selectLanguageText = Label(t, "Language", "");
            ui._prevLanguageButton = UIButton(t, "PrevLanguage", "<");
            ui._nextLanguageButton = UIButton(t, "NextLanguage", ">");
            ui._screenModeText = Label(t, "ScreenModeTitle", "");
            ui._screenModeButtons = new SerializedDictionary<ScreenMode, ScreenModeButton>();
            // The screen mode buttons are keyed by mode and named Window and FullScreen, each with
            // a Select image child.
            foreach (var mode in new[] { ScreenMode.Window, ScreenMode.FullScreen })
            {
                var b = PopupButton<ScreenModeButton>(t, mode.ToString(), out var text);
                b._text = text;
                b._selectImage = Add<Image>(b.transform, "Select");
                ui._screenModeButtons[mode] = b;
            }
            ui._soundTexts = new SerializedDictionary<SoundType, Text>();
            ui._soundVolumeSliders = new SerializedDictionary<SoundType, Slider>();
            ui._soundVolumeTexts = new SerializedDictionary<SoundType, Text>();
            // Each sound type gets a row named after it, holding a title, a volume slider and a
            // volume label, and all three dictionaries share the type as key.
            foreach (var type in new[] { SoundType.BGM, SoundType.SFX, SoundType.Voice })
            {
                var row = Go(t, type.ToString()).transform;
                ui._soundTexts[type] = Label(row, "Title", "");
                ui._soundVolumeSliders[type] = Add<Slider>(row, "Slider");
                ui._soundVolumeTexts[type] = Label(row, "Volume", "");
            }
            ui._mosaicText = Label(t, "MosaicTitle", "");
            ui._mosaicButtons = new SerializedDictionary<bool, MosaicButton>();
            // The mosaic buttons are keyed by true and false, named MosaicOn and MosaicOff.
            foreach (var on in new[] { true, false })
            {
                var b = PopupButton<MosaicButton>(t, on ? "MosaicOn" : "MosaicOff", out var text);
                b._text = text;
                b._selectImage = Add<Image>(b.transform, "Select");
                ui._mosaicButtons[on] = b;
            }
            // Apply is a plain AdvButton whose label goes to _applyText.
            ui._applyButton = PopupButton<AdvButton>(t, "Apply", out var applyText);
            ui._applyText = applyText;
            return ui;
        }

        // The heroine info window: its panel is the heroine summary panel, one HeroineSummaryUI per heroine (favour text and
        // bar, event bubble, portrait)
        static Obmelia.PlayScene.CommonUI.HeroineInfoUI HeroineInfoUI(Transform parent, CommonUIManager common)
        {
            var ui = Add<Obmelia.PlayScene.CommonUI.HeroineInfoUI>(parent, "HeroineInfoUI");
            // The chained assignment makes one Panel both the window's main panel and
            // CommonUIManager's summary panel.
            ui._mainPanel = common._heroineSummaryUIPanel = Go(ui.transform, "Panel");
            common._heroineSummaryUiPanelRectTransform = ui._mainPanel.GetComponent<RectTransform>();
            common._heroineSummaryUIs = new SerializedDictionary<CharacterID, HeroineSummaryUI>();
            foreach (var id in new[] { CharacterID.Asami, CharacterID.Mio, CharacterID.Takane })
            {
                var summary = Add<HeroineSummaryUI>(ui._mainPanel.transform, id.ToString());
                summary._favorText = Label(summary.transform, "Favor", "");
                summary._favorSlider = Add<Slider>(summary.transform, "FavorBar");
                summary._portraitButton = UIButton(summary.transform, "Portrait", id.ToString());
                summary._bubbleButton = Add<Button>(summary.transform, "BubbleButton");
                summary._bubble = Add<HeroineEventBubble>(summary._bubbleButton.transform, "Bubble");
                summary._bubble._image = summary._bubble.gameObject.AddComponent<Image>();
                summary._bubble._typeObjects = new SerializedDictionary<CharacterBubbleType, GameObject>();
                // One label is made per CharacterBubbleType value, named and captioned with the
                // value's name, and the bubble then starts hidden.
                foreach (CharacterBubbleType type in System.Enum.GetValues(typeof(CharacterBubbleType)))
                    summary._bubble._typeObjects[type] = Label(summary._bubble.transform, type.ToString(), type.ToString()).gameObject;
                summary._bubble.gameObject.SetActive(false);
                common._heroineSummaryUIs[id] = summary;
                // Init runs only after the summary is registered in the dictionary and all its
                // parts are wired.
                summary.Init(id);
            }
            UIButton(ui._mainPanel.transform, "Close", "Close").onClick.AddListener(ui.OnCloseRequest);
            ui.gameObject.SetActive(false);
            return ui;
        }

        static NoticeUI NoticeUI(Transform parent)
        {
            var ui = Add<NoticeUI>(parent, "NoticeUI");
            ui._noticePanel = Go(ui.transform, "Panel");
            ui._noticeParent = ui._noticePanel.transform;
            ui._noticePoolParent = Go(ui.transform, "Pool").transform;
            // The notice prefab sits under this inactive pool, while shown notices go under the
            // Panel.
            ui._noticePoolParent.gameObject.SetActive(false);
            var item = Add<NoticeItem>(ui._noticePoolParent, "Notice");
            item._canvasGroup = item.gameObject.AddComponent<CanvasGroup>();
            item._rectTransform = item.GetComponent<RectTransform>();
            item._text = Label(item.transform, "Text", "");
            ui._noticeItemPrefab = item;
            // Only the panel is hidden, so the NoticeUI root stays active.
            ui._noticePanel.SetActive(false);
            return ui;
        }

        static HeroineFavorPopup HeroineFavorPopup(Transform parent)
        {
            var popup = Add<HeroineFavorPopup>(parent, "HeroineFavorPopup");
            popup._mainPanel = Go(popup.transform, "Panel");
            popup._favorSlider = Add<Slider>(popup._mainPanel.transform, "Favor");
            popup._favorText = Label(popup._mainPanel.transform, "Text", "");
            popup.gameObject.SetActive(false);
            return popup;
        }

        static NewContentUI NewContentUI(Transform parent)
        {
            var ui = Add<NewContentUI>(parent, "NewContentUI");
            ui._mainPanel = Go(ui.transform, "Panel");
            ui._canvasGroup = ui._mainPanel.AddComponent<CanvasGroup>();
            ui._dimImageButton = Add<Button>(ui._mainPanel.transform, "Dim");
            ui._contentPanelRectTransform = Go(ui._mainPanel.transform, "Content").GetComponent<RectTransform>();
            ui._titleImage = Add<Image>(ui._contentPanelRectTransform, "Title");
            ui._contentText = Label(ui._contentPanelRectTransform, "Text", "");
            // The clip is named NewContent, so a played notice sound can be told apart by name.
            ui._audioClip = new AudioClip { name = "NewContent" };
            ui.gameObject.SetActive(false);
            return ui;
        }

        #region Popups

        // The parts every popup shares: a fading group, the dim image button and the content panel
        static T Popup<T>(Transform parent, string name, out CanvasGroup group, out Button dim, out GameObject content) where T : ClosableUI
        {
            // The popup's root is deactivated here, so every popup made through this helper starts
            // hidden.
            var popup = Add<T>(parent, name);
            group = popup.gameObject.AddComponent<CanvasGroup>();
            dim = Add<Button>(popup.transform, "Dim");
            content = Go(popup.transform, "Content");
            popup.gameObject.SetActive(false);
            return popup;
        }

        static Button1Popup Button1Popup(Transform parent)
        {
            // The tuple assignment copies the shared parts into the popup's own fields in one
            // step.
            var p = Popup<Button1Popup>(parent, "Button1Popup", out var g, out var d, out var c);
            (p._canvasGroup, p._dimImageButton, p._contentPanel) = (g, d, c);
            p._text = Label(c.transform, "Text", "");
            // The out argument writes the label straight into _buttonText.
            p._button = PopupButton<AdvButton>(c.transform, "Button", out p._buttonText);
            return p;
        }

        static Button2Popup Button2Popup(Transform parent)
        {
            var p = Popup<Button2Popup>(parent, "Button2Popup", out var g, out var d, out var c);
            (p._canvasGroup, p._dimImageButton, p._contentPanel) = (g, d, c);
            p._text = Label(c.transform, "Text", "");
            p._button1 = PopupButton<AdvButton>(c.transform, "Button1", out p._button1Text);
            p._button2 = PopupButton<AdvButton>(c.transform, "Button2", out p._button2Text);
            return p;
        }

        static InputFieldPopup InputFieldPopup(Transform parent)
        {
            var p = Popup<InputFieldPopup>(parent, "InputFieldPopup", out var g, out var d, out var c);
            (p._canvasGroup, p._dimImageButton, p._contentPanel) = (g, d, c);
            p._text = Label(c.transform, "Text", "");
            // The field's text component is a label made under the field itself.
            p.InputField = Add<InputField>(c.transform, "Field");
            p.InputField.textComponent = Label(p.InputField.transform, "Text", "");
            p._announceText = Label(c.transform, "Announce", "");
            p._button = PopupButton<AdvButton>(c.transform, "Button", out p._buttonText);
            return p;
        }

        static SelectionPopup SelectionPopup(Transform parent)
        {
            var p = Popup<SelectionPopup>(parent, "SelectionPopup", out var g, out var d, out var c);
            (p._canvasGroup, p._dimImageButton, p._contentPanel) = (g, d, c);
            p._text = Label(c.transform, "Text", "");
            p._buttonParent = Go(c.transform, "Buttons").transform;
            p._buttonPoolParent = Go(p.transform, "Pool").transform;
            p._buttonPoolParent.gameObject.SetActive(false);
            // The choice prefab is a GeneralAdvButton under the inactive pool, and its label
            // becomes its Text.
            p._buttonPrefab = PopupButton<GeneralAdvButton>(p._buttonPoolParent, "Choice", out var text);
            p._buttonPrefab.Text = text;
            return p;
        }

        static MessagePopup MessagePopup(Transform parent)
        {
            // The message popup skips the Popup helper, so it has no dim button or content panel
            // and starts active.
            var p = Add<MessagePopup>(parent, "MessagePopup");
            p._canvasGroup = p.gameObject.AddComponent<CanvasGroup>();
            p._text = Label(p.transform, "Text", "");
            return p;
        }

        #endregion
    }
}
