/*
 * Builds the time, cost, skill and date managers under the play root and their UI under the
 * canvas, then enlists them with the scene manager in one fixed order. The time manager receives
 * its time-change and day-change overlays when it is created. The skill window is built from
 * SkillDataLoader's table: one tab and one tree per SkillTabID, each tree holding that tab's
 * skills plus Skill1, with a link from every other skill to its parent. Dates are child objects of
 * a Dates root, keyed by DateID in the date manager.
 */
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // Time of day and sleep, the costs (gold, AP, vitality) and the skill tree of the play scene.
    // The time UI and the skill window are handed to CommonUIManager (its _timeUI / _skillUI) when the common UI is built.
    public static partial class Scenes
    {
        static partial void BuildTimeAndSkills(PlayParts parts)
        {
            var time = Add<TimeManager>(parts.Root.transform, "TimeManager");
            time._timeChangeUI = TimeChangeUI(parts.Canvas);
            time._dayChangeUI = DayChangeUI(parts.Canvas);
            var cost = Add<CostManager>(parts.Root.transform, "CostManager");
            var skills = Add<SkillManager>(parts.Root.transform, "SkillManager");
            var timeUI = TimeUI(parts.Canvas);
            var skillUI = SkillUI(parts.Canvas);

            var common = parts.Root.GetComponentInChildren<CommonUIManager>(true);
            if (common != null)
            {
                // Slots already filled in the scene keep their objects; the newly built ones are
                // then not referenced by CommonUIManager but are still enlisted below.
                if (common._timeUI == null) common._timeUI = timeUI;
                if (common._skillUI == null) common._skillUI = skillUI;
                // the bottom bar's skill button (BottomButtonUI._skillButton) opens the skill window, as hooked in the scene
                common._bottomButtonUI._skillButton.Text.text = "Skill";
                // _bottomButtonUI and its skill button are used without a null check, so the
                // common UI manager must already have them set.
                common._bottomButtonUI._skillButton.Button.onClick.AddListener(common.ShowSkillUI);
            }

            var dates = Add<DateManager>(parts.Root.transform, "DateManager");
            var dateScene = DateScene(parts.Canvas);
            var datesRoot = Go(parts.Root.transform, "Dates").transform;
            // Each date object is a child of Dates named after its DateID; the collection
            // initializer adds each pair in turn, so a repeated DateID would throw.
            dates._monoBehaviourDates = new Dictionary<DateID, Obmelia.PlayScene.Date.MonoBehaviourDateBase>
            {
                { DateID.AsamiCafe, Add<Obmelia.PlayScene.Date.AsamiCafeDate>(datesRoot, "AsamiCafe") },
                { DateID.AsamiRestaurant, Add<Obmelia.PlayScene.Date.AsamiRestaurantDate>(datesRoot, "AsamiRestaurant") },
                { DateID.MioBookStore, Add<Obmelia.PlayScene.Date.MioBookStoreDate>(datesRoot, "MioBookStore") },
                { DateID.MioGallery, Add<Obmelia.PlayScene.Date.MioGalleryDate>(datesRoot, "MioGallery") },
                { DateID.MioPasta, Add<Obmelia.PlayScene.Date.MioPastaDate>(datesRoot, "MioPasta") },
                { DateID.TakaneBeachWalk, Add<Obmelia.PlayScene.Date.TakaneBeachWalkDate>(datesRoot, "TakaneBeachWalk") },
                { DateID.TakaneMart, Add<Obmelia.PlayScene.Date.TakaneMartDate>(datesRoot, "TakaneMart") },
                { DateID.TakaneTheater, Add<Obmelia.PlayScene.Date.TakaneTheaterDate>(datesRoot, "TakaneTheater") },
            };

            // costs first: the time processes, the learned skills and the dates change them
            parts.Manager._managers.AddRange(new MonoBehaviour[] { cost, time, timeUI, skills, skillUI, dateScene, dates });
        }

        // The date scene (place, heroine, talk lines clicked through with Next) and the ask popup of a date
        static Obmelia.PlayScene.Date.DateSceneUI DateScene(Transform canvas)
        {
            // Two independent parts: the talk panel with five labels and a Next button, and the
            // ask panel with a message and Yes/No buttons; neither is hidden here.
            var ui = Add<Obmelia.PlayScene.Date.DateSceneUI>(canvas, "DateScene");
            ui._panel = Go(ui.transform, "Panel");
            var panel = ui._panel.transform;
            ui._backgroundText = Label(panel, "Place", "");
            ui._characterText = Label(panel, "Heroine", "");
            ui._nameText = Label(panel, "Name", "");
            ui._dialogText = Label(panel, "Dialog", "");
            ui._pictureText = Label(panel, "Picture", "");
            ui._nextButton = Add<Button>(panel, "Next");
            Label(ui._nextButton.transform, "Label", "Next");
            ui._askPanel = Go(ui.transform, "Ask");
            ui._askText = Label(ui._askPanel.transform, "Message", "");
            ui._yesButton = Add<Button>(ui._askPanel.transform, "Yes");
            Label(ui._yesButton.transform, "Label", "Yes");
            ui._noButton = Add<Button>(ui._askPanel.transform, "No");
            Label(ui._noButton.transform, "Label", "No");
            return ui;
        }

        static TimeUI TimeUI(Transform canvas)
        {
            var ui = Add<TimeUI>(canvas, "TimeUI");
            ui._dayText = Label(ui.transform, "Day", "");
            ui._timeSlider = Add<Slider>(ui.transform, "TimeSlider");
            ui._timeSlider.minValue = 0;
            // The slider runs in whole steps from 0 to the distance between Night and Morning, one
            // step per time of day; with Morning as 0 and Night as 3 it would have four positions,
            // 0 to 3.
            ui._timeSlider.maxValue = TimeID.Night - TimeID.Morning;
            ui._timeSlider.wholeNumbers = true;
            ui._nextTimeButton = Add<Button>(ui.transform, "NextTime");
            Label(ui._nextTimeButton.transform, "Label", "Next");
            return ui;
        }

        static TimeChangeUI TimeChangeUI(Transform canvas)
        {
            var ui = Add<TimeChangeUI>(canvas, "TimeChangeUI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            // Both change overlays start fully transparent through a CanvasGroup alpha of 0, so
            // they exist but are not seen.
            ui._canvasGroup.alpha = 0f;
            ui._pivot = Go(ui.transform, "Pivot").transform;
            ui._hillImage = Add<Image>(ui._pivot, "Hill");
            ui._swapHillImage = Add<Image>(ui._pivot, "SwapHill");
            ui._hillSprites = new SerializedDictionary<TimeID, Sprite>();
            // Incrementing the enum walks every TimeID from Morning up to but not including Max,
            // naming each sprite Hill plus the ID, for example HillMorning.
            for (var id = TimeID.Morning; id < TimeID.Max; id++)
                ui._hillSprites[id] = new Sprite { name = "Hill" + id };
            return ui;
        }

        static DayChangeUI DayChangeUI(Transform canvas)
        {
            var ui = Add<DayChangeUI>(canvas, "DayChangeUI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._canvasGroup.alpha = 0f;
            ui._circle1 = Go(ui.transform, "Circle1");
            ui._circle2 = Go(ui.transform, "Circle2");
            ui._circle3 = Go(ui.transform, "Circle3");
            ui._circle4 = Go(ui.transform, "Circle4");
            var day = Go(ui.transform, "Day");
            // The Day child has its own CanvasGroup, so the day label's alpha can be set apart
            // from the whole overlay's.
            ui._dayCanvasGroup = day.AddComponent<CanvasGroup>();
            ui._dayText = Label(day.transform, "Text", "");
            return ui;
        }

        // The skill window: a tab and a tree per SkillTabID; each tree starts at the Skill1 slot and its
        // families hang from it in level order (SkillDataLoader's table)
        static SkillUI SkillUI(Transform canvas)
        {
            // SkillTree below reads SkillDataLoader.Data within this same call, so the loader's
            // Data must be usable once LoadAsync returns.
            SkillDataLoader.LoadAsync();
            var ui = Add<SkillUI>(canvas, "SkillUI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._tabController = ui.gameObject.AddComponent<Gpm.Ui.TabController>();
            ui._titleText = Label(ui.transform, "Title", "");
            ui._goldText = Label(ui.transform, "Gold", "");
            ui._closeButton = Add<Button>(ui.transform, "Close");
            ui._closeButtonText = Label(ui._closeButton.transform, "Label", "");
            // Close hides the window through HideUI; the window itself is deactivated at the end
            // of this method.
            ui._closeButton.onClick.AddListener(ui.HideUI);

            var panel = ui._skillTreePanel = Add<SkillTreePanel>(ui.transform, "Trees");
            panel._skillTabs = new SerializedDictionary<SkillTabID, SkillTab>();
            panel._skillTrees = new SerializedDictionary<SkillTabID, SkillTree>();
            var tabs = Go(ui.transform, "Tabs").transform;
            // Enum.GetValues visits every SkillTabID, so each ID gets one tab, one TabButton
            // carrying the ID and the window, and one tree, all named after the ID.
            foreach (SkillTabID tabID in System.Enum.GetValues(typeof(SkillTabID)))
            {
                var tab = panel._skillTabs[tabID] = Add<SkillTab>(tabs, tabID.ToString());
                tab._text = Label(tab.transform, "Label", "");
                var tabButton = tab.gameObject.AddComponent<TabButton>();
                tabButton._skillTabID = tabID;
                tabButton._skillUI = ui;
                // The tab's Button forwards clicks to TabButton.OnClick, which already holds the
                // tab ID and the window it needs.
                tab.gameObject.AddComponent<Button>().onClick.AddListener(tabButton.OnClick);
                panel._skillTrees[tabID] = SkillTree(panel.transform, tabID);
            }

            var info = ui._infoPanel = Add<SkillInfoPanel>(ui.transform, "Info");
            info._slotImage = Add<Image>(info.transform, "Slot");
            info._iconImage = Add<Image>(info.transform, "Icon");
            info._nameText = Label(info.transform, "Name", "");
            info._descriptionText = Label(info.transform, "Description", "");
            info._learnPanel = Go(info.transform, "LearnPanel");
            info._needGoldText = Label(info.transform, "NeedGold", "");
            info._learnButton = Add<Button>(info.transform, "Learn");
            info._learnButtonText = Label(info._learnButton.transform, "Label", "");
            info._learnButton.onClick.AddListener(info.OnLearnButtonClick);
            // The window starts inactive, with all of its listeners wired beforehand.
            ui.gameObject.SetActive(false);
            return ui;
        }

        static SkillTree SkillTree(Transform parent, SkillTabID tabID)
        {
            // One tab's tree: a slot for every skill whose Tab matches plus Skill1, then one link
            // per skill other than Skill1, from its Parent's slot to its own.
            var tree = Add<SkillTree>(parent, tabID.ToString());
            tree._skillSlots = new SerializedDictionary<SkillID, SkillSlot>();
            tree._links = new List<SkillSlotLinkData>();
            tree._skillTreeSlider = Add<SkillTreeSlider>(tree.transform, "Slider");
            tree._skillTreeSlider._gridParent = tree._skillTreeSlider.transform;
            tree._skillTreeSlider._gridPoolParent = tree._skillTreeSlider.transform;
            // Skill1 passes the filter whatever its Tab, so it is the shared start of every tree;
            // ToList fixes the set so both loops see the same skills.
            var datas = SkillDataLoader.Data.ID2Data.Values.Where(d => d.ID == SkillID.Skill1 || d.Tab == tabID).ToList();
            foreach (var data in datas)
            {
                var slot = Add<SkillSlot>(tree.transform, data.ID.ToString());
                slot._button = slot.gameObject.AddComponent<Button>();
                slot._slotImage = slot.gameObject.AddComponent<Image>();
                slot._skillIconImage = Add<Image>(slot.transform, "Icon");
                slot._selectImage = Add<Image>(slot.transform, "Select");
                slot._lockImage = Add<Image>(slot.transform, "Lock");
                slot._button.onClick.AddListener(slot.OnClick);
                tree._skillSlots[data.ID] = slot;
            }
            // Each link looks up the parent in this tree's slots only, so every skill's Parent
            // must be Skill1 or a skill of the same tab; a skill under Skill1 links the Skill1
            // slot to its own.
            foreach (var data in datas.Where(d => d.ID != SkillID.Skill1))
                tree._links.Add(new SkillSlotLinkData(tree._skillSlots[data.Parent], tree._skillSlots[data.ID]));
            return tree;
        }
    }
}
