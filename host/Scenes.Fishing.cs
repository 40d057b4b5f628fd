/*
 * Builds the fishing part of the play scene, and separately the fishing tutorial scene.
 * BuildFishingAndShops fills FishingHandler with one inactive fish prefab for each FishTable row
 * whose class is found by reflection. It makes a beach content and a sea content through the
 * generic FishingContent, each with its own data filtered by place, a bait, a window and a result
 * card. It then puts two spots on the BeachFishingSector that point at those contents, builds the
 * fish book, and registers all of them with parts.Manager. A BeachFishingSector must already be
 * under parts.Root, since its transform is used without a null check. FishingTutorialScene builds
 * its own root and uses none of these parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.FishingSector;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // Fishing: the fish prefabs (one per row of FishTable) held by FishingHandler, the beach fishing content
    // (water, bait, fishing window, result card) started from the chair (Main/Spots/Beach/FishingSector/Chair), the sea fishing
    // content, and the fish book opened by the bottom bar's FishBook button. The fishing tutorial is its own scene.
    public static partial class Scenes
    {
        static partial void BuildFishingAndShops(PlayParts parts)
        {
            var handler = Add<FishingHandler>(parts.Root.transform, "FishingHandler");
            var access = handler.gameObject.AddComponent<AccessorFactory>();
            var prefabs = Go(parts.Root.transform, "FishPrefabs");
            // Children of an inactive object are inactive in the hierarchy, so none of the fish
            // prefabs below runs in the scene.
            prefabs.SetActive(false);
            // Each FishTable.Data entry is deconstructed into its fish id and a (data, place)
            // pair.
            foreach (var (id, (data, place)) in FishTable.Data)
            {
                // The fish class is looked up by name in Fish's assembly: an id whose name is N
                // maps to the type N in Fish's namespace.
                var type = typeof(Fish).Assembly.GetType(typeof(Fish).Namespace + "." + id);
                // Rows without a matching class get no prefab and no entry in handler._fishes.
                if (type == null) continue;
                // The cast throws if the found type does not derive from Fish.
                var fish = (Fish)Go(prefabs.transform, id.ToString()).AddComponent(type);
                fish.gameObject.AddComponent<Rigidbody2D>();
                // GetField with only a name finds public fields, so _fishData must be a public
                // field of the concrete type or of a public base.
                type.GetField("_fishData").SetValue(fish, data);
                fish._knownFishBody = FishBody(fish.transform, "Known");
                fish._unknownFishBody = FishBody(fish.transform, "Unknown");
                fish._defaultMoveSpeed = 1f;
                fish._rotationSpeed = 1f;
                // Each prefab carries one catch point, built from its own id and the place from
                // its table row.
                fish._randomPoints.Add(new FishCatchPoint(id, place));
                // The indexer overwrites any earlier prefab stored under the same id.
                handler._fishes[id] = fish;
            }

            var beach = FishingContent<Fishing, BeachFishingData, FishingUI>(parts, "BeachFishing", "Beach");
            // The place strings "Beach" and "Sea" must equal FishTable's place values, or the
            // content's fish list comes out empty.
            var sea = FishingContent<SeaFishing, FishingData, SeaFishingUI>(parts, "SeaFishing", "Sea");
            sea.gameObject.AddComponent<PauseCoreSystem>();

            // the chair stands on the beach's fishing sector (built by the outdoor builder with its effects)
            var sector = parts.Root.GetComponentInChildren<BeachFishingSector>(true);
            // This is the line that needs the sector; a null sector throws here.
            var chair = Add<FishingSectorChair>(sector.transform, "Chair");
            chair._bubble = Go(chair.transform, "Bubble");
            chair._itemCollider = chair.gameObject.AddComponent<BoxCollider2D>();
            chair._interactable = true;
            // _fishing decides which content a spot opens: this chair opens the beach content, and
            // the pier end below opens the sea content.
            chair._fishing = beach;
            sector._spotObjects.Add(chair);
            // the pier's end, where the sea is fished (once the skill is learned)
            var pier = Add<FishingSectorChair>(sector.transform, "PierEnd");
            pier._bubble = Go(pier.transform, "Bubble");
            pier._itemCollider = pier.gameObject.AddComponent<BoxCollider2D>();
            pier._interactable = true;
            pier._fishing = sea;
            sector._spotObjects.Add(pier);

            var book = FishBook(parts.Canvas);
            var common = parts.Root.GetComponentInChildren<CommonUIManager>(true);
            // The book is always built and registered, but it is handed to CommonUIManager only
            // when that manager exists and has no fish illustration set yet.
            if (common != null && common._fishIllustration == null) common._fishIllustration = book;

            // Both contents' baits and result cards are registered alongside the contents
            // themselves.
            parts.Manager._managers.AddRange(new MonoBehaviour[]
            {
                handler, access, beach._bait, beach._fishingResultUI, beach, sea._bait, sea._fishingResultUI, sea, chair, pier, book,
            });
        }

        /// <summary>
        /// Creates an idle fish body with its own Animator at size 1, left inactive.
        /// </summary>
        static FishBody FishBody(Transform fish, string name)
        {
            var body = Add<IdleFishBody>(fish, name);
            body.animator = body.gameObject.AddComponent<Animator>();
            body._defaultSize = 1f;
            body.gameObject.SetActive(false);
            return body;
        }

        // A fishing spot: the water (click to throw and to hook), the bait, the fish set points, its window and result card
        static T FishingContent<T, TData, TUI>(PlayParts parts, string name, string place) where T : Fishing where TData : FishingData where TUI : FishingUI
        {
            // The generic arguments choose the content, data and window types: for example, the
            // sea content uses SeaFishing, FishingData and SeaFishingUI.
            var fishing = Add<T>(parts.Root.transform, name);
            var t = fishing.transform;
            fishing._fishinData = Add<TData>(t, "Data");
            fishing._fishinData._contentTypeName = place;
            // Keeps the ids of the FishTable rows whose place equals this content's place. The ==
            // comparison on strings is ordinal, so with place "Sea" only rows whose place is
            // exactly "Sea" are kept.
            fishing._fishinData._availablefishIDs = FishTable.Data.Where(row => row.Value.place == place).Select(row => row.Key).ToList();
            fishing._fadeRenderers = Array.Empty<SpriteRenderer>();
            fishing._maxFishCount = 3;
            // The area's corners are (-5, -3) and (5, 3), a 10 by 6 box. The two terrain
            // transforms below repeat the same corners as local positions, so both pairs must be
            // changed together.
            fishing._leftDown = new Vector2(-5f, -3f);
            fishing._rightUp = new Vector2(5f, 3f);
            fishing._terrianLB = Go(t, "LeftBottom").transform;
            fishing._terrianLB.localPosition = new Vector3(-5f, -3f);
            fishing._terrianRT = Go(t, "RightTop").transform;
            fishing._terrianRT.localPosition = new Vector3(5f, 3f);
            fishing._fishParent = Go(t, "Fishes");
            // Creates four set points, SetPoint0 to SetPoint3, and two out points, OutPoint0 and
            // OutPoint1.
            fishing._fishSetPoints = Enumerable.Range(0, 4).Select(i => Go(t, "SetPoint" + i).transform).ToArray();
            fishing._fishOutPoints = Enumerable.Range(0, 2).Select(i => Go(t, "OutPoint" + i).transform).ToArray();
            fishing._baitArea = Add<FishingBaitArea>(t, "Water");
            fishing._baitArea.gameObject.AddComponent<BoxCollider2D>();

            var bait = fishing._bait = Add<FishingBait>(t, "Bait");
            bait._baitSpriteRenderer = Add<SpriteRenderer>(bait.transform, "Float");
            bait._waveEffect = Add<SpriteRenderer>(bait.transform, "Wave");
            bait._waveEffectAnimator = bait._waveEffect.gameObject.AddComponent<Animator>();
            // One sprite object is shared by the normal, in-water and flood tables.
            var sprite = new Sprite { name = "Bait" };
            // Each per-time table below has a single entry, keyed by TimeID.UNDEFINED.
            bait._normalSprites = new() { { TimeID.UNDEFINED, sprite } };
            bait._inWaterSprites = new() { { TimeID.UNDEFINED, sprite } };
            bait._floodSprites = new() { { TimeID.UNDEFINED, sprite } };
            bait._baitWateringEffects = new() { { TimeID.UNDEFINED, Add<ParticleSystem>(bait.transform, "BaitWatering") } };
            bait._fishWateringEffects = new() { { TimeID.UNDEFINED, Add<ParticleSystem>(bait.transform, "FishWatering") } };
            bait._catchEffects = new() { { TimeID.UNDEFINED, Add<ParticleSystem>(bait.transform, "Catch") } };
            bait.gameObject.SetActive(false);

            // The window's name comes from the content's name, for example "BeachFishingUI" or
            // "SeaFishingUI".
            var ui = Add<TUI>(parts.Canvas, name + "UI");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._canvasGroup.alpha = 1f;
            ui._mainPanel = Go(ui.transform, "Panel");
            ui._exitButton = Add<Button>(ui._mainPanel.transform, "Exit");
            Label(ui._exitButton.transform, "Label", "Exit");
            ui._throwingBtn = Add<ThrowingButton>(ui._mainPanel.transform, "Throw");
            Label(ui._throwingBtn.transform, "Label", "Throw");
            ui._effect = Go(ui._mainPanel.transform, "Splash");
            ui._effect.SetActive(false);
            // The window's panel and its splash effect both start hidden.
            ui._mainPanel.SetActive(false);
            fishing._fishingUI = ui;
            // The result card is named in the same way, for example "SeaFishingResult".
            fishing._fishingResultUI = FishingResult(parts.Canvas, name + "Result");
            return fishing;
        }

        /// <summary>
        /// The card is built as Panel, holding Dim, then Quay with a fish image, then Card with its
        /// texts, badge, fish image and close button. Its result text and image sit outside Panel.
        /// </summary>
        static FishingResultUI FishingResult(Transform canvas, string name)
        {
            var ui = Add<FishingResultUI>(canvas, name);
            ui._timelyRefreshUIs = Array.Empty<TimelyRefreshUI>();
            ui._fishFallAudioClip = new AudioClip { name = "FishFall" };
            ui._showResultAudioClip = new AudioClip { name = "ShowResult" };
            ui._resultText = Label(ui.transform, "Result", "");
            ui._resultText.gameObject.SetActive(false);
            ui._resultImage = Add<Image>(ui.transform, "ResultImage");
            ui._mainPanel = Go(ui.transform, "Panel");
            var panel = ui._mainPanel.transform;
            ui._dimImage = Add<Image>(panel, "Dim");
            ui._quayPanel = Go(panel, "Quay");
            ui._quayCanvasGroup = ui._quayPanel.AddComponent<CanvasGroup>();
            ui._quayFishImage = Add<Image>(ui._quayPanel.transform, "Fish");
            ui._resultPanel = Go(panel, "Card");
            ui._resultCanvasGroup = ui._resultPanel.AddComponent<CanvasGroup>();
            var card = ui._resultPanel.transform;
            ui._getText = Label(card, "Get", "");
            ui._badgeImage = Add<Image>(card, "Badge");
            ui._fishImage = Add<Image>(card, "Fish");
            ui._fishNameText = Label(card, "Name", "");
            ui._fishDescriptionText = Label(card, "Description", "");
            ui._fishSizeText = Label(card, "Size", "");
            ui._closeButton = Add<Button>(card, "Close");
            ui._closeButtonText = Label(ui._closeButton.transform, "Label", "");
            // The whole panel starts hidden; the result text above was hidden separately.
            ui._mainPanel.SetActive(false);
            return ui;
        }

        // The fish book: caught fish in lines of 8 slots, a popup with the fish's catch point, size, rank and price
        static FishIllustration FishBook(Transform canvas)
        {
            var book = Add<FishIllustration>(canvas, "FishBook");
            book._canvasGroup = book.gameObject.AddComponent<CanvasGroup>();
            book._dimImage = Add<Image>(book.transform, "Dim");
            book._closeButton = Add<Button>(book.transform, "Close");
            Label(book._closeButton.transform, "Label", "Close");
            book._titleText = Label(book.transform, "Title", "");
            book._progressText = Label(book.transform, "Progress", "");
            book._lineParent = Go(book.transform, "Lines").GetComponent<RectTransform>();
            book._linePoolParent = Go(book.transform, "LinePool").transform;

            var prefabs = Go(book.transform, "Prefabs");
            // As with the fish prefabs, the inactive parent keeps the line template from running
            // in the scene.
            prefabs.SetActive(false);
            var line = Add<FishIllustrationSlotLine>(prefabs.transform, "Line");
            line.CanvasGroup = line.gameObject.AddComponent<CanvasGroup>();
            var layout = Add<HorizontalLayoutGroup>(line.transform, "Layout");
            // Slot names run from 1 to 8 (Slot1 to Slot8), while the array indices run from 0 to
            // 7.
            line._slots = Enumerable.Range(0, 8).Select(i =>
            {
                var slot = Add<FishIllustrationSlot>(layout.transform, "Slot" + (i + 1));
                slot._interactable = true;
                slot._selectImage = Add<Image>(slot.transform, "Select");
                slot._badgeImage = Add<Image>(slot.transform, "Badge");
                slot._image = Add<Image>(slot.transform, "Image");
                return slot;
            }).ToArray();
            book._slotLinePrefab = line;
            // One line object serves both as the book's prefab and as its pool's prefab.
            book.SlotLinePool.prefab = line;

            var popup = book._fishIllustrationPopup = Add<FishIllustrationPopup>(book.transform, "Popup");
            var p = popup.transform;
            popup._closeButton = Add<Button>(p, "Close");
            popup._nameText = Label(p, "Name", "");
            popup._irochiIcon = Go(p, "Irochi");
            popup._fishImage = Add<Image>(p, "Fish");
            popup._sellPriceText = Label(p, "Price", "");
            popup._catchPointTitleText = Label(p, "CatchPointTitle", "");
            popup._catchPointImage = Add<Image>(p, "CatchPoint");
            popup._catchPointText = Label(p, "CatchPointText", "");
            popup._sizeTitleText = Label(p, "SizeTitle", "");
            popup._sizeImage = Add<Image>(p, "Size");
            popup._sizeText = Label(p, "SizeText", "");
            popup._rankTitleText = Label(p, "RankTitle", "");
            popup._rankImage = Add<Image>(p, "Rank");
            // Each catch-point sprite is keyed by FishID.Unknown together with its place, giving
            // one sprite for "Beach" and one for "Sea".
            foreach (var place in new[] { "Beach", "Sea" }) popup._catchPointSprites[new FishCatchPoint(FishID.Unknown, place)] = new Sprite { name = place };
            // Every FishSize value gets a sprite named after it, and the next line does the same
            // for every FishRank value.
            foreach (FishSize size in Enum.GetValues(typeof(FishSize))) popup._fishSizeSprites[size] = new Sprite { name = size.ToString() };
            foreach (FishRank rank in Enum.GetValues(typeof(FishRank))) popup._rankSprites[rank] = new Sprite { name = rank.ToString() };
            popup.gameObject.SetActive(false);
            // The book and its popup both start inactive.
            book.gameObject.SetActive(false);
            return book;
        }

        // The fishing tutorial, loaded over the play scene on each visit of the fishing sector (pages, Next)
        internal static void FishingTutorialScene()
        {
            // The root is named FishingTutorial.SceneName.
            var root = Root(FishingTutorial.SceneName);
            var canvas = Canvas(root.transform, "Canvas");
            // its canvas covers the play scene and takes the pointer until the last page closes it
            canvas.GetComponent<Canvas>().sortingOrder = 50;
            canvas.gameObject.AddComponent<Image>().color = Color.clear;
            var rect = (RectTransform)canvas;
            (rect.anchorMin, rect.anchorMax) = (Vector2.zero, Vector2.one);
            var tutorial = Add<FishingTutorial>(canvas, "Tutorial");
            tutorial._pageText = Label(tutorial.transform, "Page", "");
            tutorial._nextButton = Add<Button>(tutorial.transform, "Next");
            Label(tutorial._nextButton.transform, "Label", "Next");
            // The root is activated last, after every field above has been assigned.
            root.SetActive(true);
        }
    }
}
