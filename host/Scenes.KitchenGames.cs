/*
 * Sets up the kitchen's interactive objects, registers the dialog that opens a room object's
 * mini-game, and builds three tutorial mini-games on one shared frame. BuildKitchenGames drives
 * it: it adds the dialog to the play manager's list, fills the kitchen only if a HomeKitchen
 * already exists under the root, then looks up the MiniGames layer by name and builds each game
 * there. TutorialGame puts the heroine's line node and a hint button over the fields MgGame gives
 * every mini-game, and each Build method then adds its own pieces and dictionaries. Because the
 * layer is looked up rather than created, BuildMiniGames has to run first.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.Kitchen;
using Obmelia.PlayScene.MiniGame;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Fridge = Obmelia.PlayScene.MiniGame.SortRefrigerator;
using HotelFridge = Obmelia.PlayScene.MiniGame.SortHotelRefrigerator;
using Pool = Obmelia.PlayScene.MiniGame.SetPoolEnvironment;

namespace Obmelia.Host
{
    // The kitchen's refrigerator, sink and bug floor (Main/Spots/Home/Kitchen/<Object>), the dialog that starts a room
    // object's mini-game, and the tutorial mini-games: SortRefrigerator (MsRefrigerator), SortHotelRefrigerator (Alcohol)
    // and SetPoolEnvironment (SetPoolEnvironment), under Main/Canvas/MiniGames/<Name>/Content.
    public static partial class Scenes
    {
        static partial void BuildKitchenGames(PlayParts parts)
        {
            // The dialog is made and registered before the kitchen check, so it exists even when
            // the scene has no kitchen.
            var dialog = Add<UI.Window.MiniGameDialog>(parts.Root.transform, "MiniGameDialog");
            parts.Manager._managers.Add(dialog);

            // Passing true makes the search include inactive objects. With no kitchen, only the
            // three room objects are skipped; the games below are still built.
            var kitchen = parts.Root.GetComponentInChildren<HomeKitchen>(true);
            if (kitchen != null) KitchenObjects(kitchen);

            // Found by name, not created. This is the layer BuildMiniGames makes under the canvas,
            // so that builder must run before this one.
            var layer = parts.Canvas.Find("MiniGames");
            BuildSortRefrigerator(layer);
            BuildSortHotelRefrigerator(layer);
            BuildSetPoolEnvironment(layer);
        }

        /// <summary>
        /// The refrigerator and the sink each pair a parent object with a normal child and an
        /// interactive child. Only the interactive child gets the sprite renderer, the normal and
        /// highlight sprite sets, and a bubble.
        /// </summary>
        static void KitchenObjects(HomeKitchen room)
        {
            var fridge = Add<Refrigerator>(room.transform, "Refrigerator");
            fridge._normalRefrigerator = Add<NormalRefrigerator>(fridge.transform, "NormalRefrigerator");
            fridge._openedRefrigerator = Add<OpenedRefrigerator>(fridge.transform, "OpenedRefrigerator");
            var opened = fridge._openedRefrigerator;
            (opened._spriteRenderer, opened._normalSprites, opened._highlightSprites) = PartSprites(opened);
            opened._bubble = Bubble(opened.transform);
            // The chained assignment sets the same flag on the parent and the opened child, so
            // both start interactable. The sink below does the same.
            fridge._interactable = opened._interactable = true;

            var sink = Add<Sink>(room.transform, "Sink");
            sink._normalSink = Add<NormalSink>(sink.transform, "NormalSink");
            sink._dirtySink = Add<DirtySink>(sink.transform, "DirtySink");
            var dirty = sink._dirtySink;
            (dirty._spriteRenderer, dirty._normalSprites, dirty._highlightSprites) = PartSprites(dirty);
            dirty._bubble = Bubble(dirty.transform);
            sink._interactable = dirty._interactable = true;

            var floor = Add<BugFloor>(room.transform, "BugFloor");
            floor.gameObject.AddComponent<BoxCollider2D>();
            floor.gameObject.AddComponent<SkeletonGraphic>();
            floor._bubble = Bubble(floor.transform);
            // Only the three parent objects go into the room's spot list. Their children are
            // reached through the parents' fields.
            room._spotObjects.AddRange(new SpotObject[] { fridge, sink, floor });
        }

        // The tutorial frame: the heroine (her hint and praise lines), the hint button and the guide line
        static T TutorialGame<T>(Transform layer, string name, MiniGameID point, params string[] lines) where T : MiniGameBase
        {
            // MgGame supplies the content rect, guide text and time-limit clock; everything added
            // here goes inside that content.
            var game = MgGame<T>(layer, name, point);
            var content = game._contentRectTransform;
            game.descriptionText = Label(content, "Description", "");
            game.process = Add<ProcessButton>(content, "Hint");
            // The node's object is named after AnimatorNodeID.Normal. Its lines keep the order
            // they were passed in: for each game in this file, the first is the hint and the
            // second is the praise.
            var node = Add<AnimatorNode>(content, nameof(AnimatorNodeID.Normal));
            node._animator = node.gameObject.AddComponent<Animator>();
            node._text = Label(node.transform, "Line", "");
            node._lines = lines;
            return game;
        }

        // Six things in the home fridge, two of each kind, mixed on the shelves
        static void BuildSortRefrigerator(Transform layer)
        {
            var game = TutorialGame<Fridge.SortRefrigerator>(layer, "SortRefrigerator", MiniGameID.MsRefrigerator,
                "같은 종류끼리 모아 줘!", "깔끔해졌다!");
            var shelf = Go(game._contentRectTransform, "Shelf").transform;
            game._thingSprites = new Dictionary<Fridge.RefrigeratorThingType, Sprite>();
            game._needToSortThings = new Dictionary<int, Fridge.RefrigeratorThing>();
            game._sortedThings = new Dictionary<int, Fridge.RefrigeratorThing>();
            var kinds = new[] { Fridge.RefrigeratorThingType.Drink, Fridge.RefrigeratorThingType.Meat, Fridge.RefrigeratorThingType.Dessert };
            // (i - 1) % 3 cycles through the three kinds: things 1 and 4 are Drink, 2 and 5 are
            // Meat, 3 and 6 are Dessert, giving two of each. x = 100 * i spaces them from 100 to
            // 600 on the shelf.
            for (int i = 1; i <= 6; i++)
            {
                var thing = Add<Fridge.RefrigeratorThing>(shelf, "Thing" + i);
                thing._rectTransform = thing.GetComponent<RectTransform>();
                thing._rectTransform.anchoredPosition = new Vector2(100f * i, 0f);
                thing._image = thing.gameObject.AddComponent<Image>();
                thing._dragPoint = Go(thing.transform, "DragPoint");
                // In the home fridge, each drag point starts hidden.
                thing._dragPoint.SetActive(false);
                thing.Type = kinds[(i - 1) % 3];
                Label(thing.transform, "Kind", thing.Type.ToString());
                // Init gets the same index that becomes the dictionary key, so thing i is always
                // entry i. _sortedThings starts empty, and the sprite dictionary gets no entries
                // here.
                thing.Init(game, i);
                game._needToSortThings.Add(i, thing);
            }
        }

        // The hotel bar fridge: drag each drink onto the other of its kind
        static void BuildSortHotelRefrigerator(Transform layer)
        {
            var game = TutorialGame<HotelFridge.SortHotelRefrigerator>(layer, "SortHotelRefrigerator", MiniGameID.Alcohol,
                "같은 술끼리 옮겨 줘!", "손님 맞을 준비 끝!");
            var shelf = Go(game._contentRectTransform, "Shelf").transform;
            game._thingSprites = new Dictionary<HotelFridge.RefrigeratorThingType, Sprite>();
            game._needToSortThings = new Dictionary<int, HotelFridge.HotelRefrigeratorThing>();
            game._sortedThings = new Dictionary<int, HotelFridge.HotelRefrigeratorThing>();
            var kinds = new[] { HotelFridge.RefrigeratorThingType.Beer, HotelFridge.RefrigeratorThingType.Wine, HotelFridge.RefrigeratorThingType.Soda };
            for (int i = 1; i <= 6; i++)
            {
                var drink = Add<HotelFridge.HotelRefrigeratorThing>(shelf, "Drink" + i);
                drink._rectTransform = drink.GetComponent<RectTransform>();
                drink._rectTransform.anchoredPosition = new Vector2(100f * i, 0f);
                drink._image = drink.gameObject.AddComponent<Image>();
                drink._dragPoint = Go(drink.transform, "DragPoint");
                // The same cycle as the home fridge: Beer for drinks 1 and 4, Wine for 2 and 5,
                // Soda for 3 and 6.
                drink.Type = kinds[(i - 1) % 3];
                Label(drink.transform, "Kind", drink.Type.ToString());
                drink.Init(game, i);
                game._needToSortThings.Add(i, drink);
            }
        }

        // The pool machine's panel: a +/- gauge for each value and the wanted value beside it
        static void BuildSetPoolEnvironment(Transform layer)
        {
            var game = TutorialGame<Pool.SetPoolEnvironment>(layer, "SetPoolEnvironment", MiniGameID.SetPoolEnvironment,
                "수온이랑 수질을 맞춰 줘!", "물이 딱 좋아!");
            var content = game._contentRectTransform;
            game._profitEnvironmentValueTexts = new Dictionary<Pool.PoolEnvironmentID, Text>();
            game._poolEnvironmentItems = new Dictionary<Pool.PoolEnvironmentID, Pool.PoolEnvironmentItem>();
            // These four sprite dictionaries start with no entries; the panel and button ones are
            // keyed by a bool.
            game._profitPoolEnvironmentSprites = new Dictionary<Pool.PoolEnvironmentID, Sprite>();
            game._notProfitPoolEnvironmentSprites = new Dictionary<Pool.PoolEnvironmentID, Sprite>();
            game._panelSprites = new Dictionary<bool, Sprite>();
            game._buttonSprites = new Dictionary<bool, Sprite>();
            // Each of the three ids gets one item and one wanted-value label, both stored under
            // that id, so the two dictionaries always share the same keys.
            foreach (var id in new[] { Pool.PoolEnvironmentID.Temperature, Pool.PoolEnvironmentID.PH, Pool.PoolEnvironmentID.Chlorine })
            {
                var item = Add<Pool.PoolEnvironmentItem>(content, id.ToString());
                item._panelImage = item.gameObject.AddComponent<Image>();
                item._environmentImage = MgImage(item.transform, "Icon");
                item._increaseButton = MgButton(item.transform, "Plus", "+");
                // MgButton puts a new Image on each button and assigns it to button.image; that
                // image is read back here for the item's own field.
                item._increaseButtonImage = item._increaseButton.image;
                item._decreaseButton = MgButton(item.transform, "Minus", "-");
                item._decreaseButtonImage = item._decreaseButton.image;
                item._amountText = Label(item.transform, "Amount", "0");
                // Each item gets a fresh event; nothing subscribes to it here.
                item.OnProfitValue = new UnityEngine.Events.UnityEvent();
                game._poolEnvironmentItems.Add(id, item);
                game._profitEnvironmentValueTexts.Add(id, Label(item.transform, "Wanted", ""));
            }
        }
    }
}
