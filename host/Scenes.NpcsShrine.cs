/*
 * Builds the messy shrine's cleaning: a ShrineCleaning under the shrine, a hidden close-up UI on
 * the canvas and one trash object with a matching button for every other row of the messy table.
 * Only the UI is registered with the manager.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Shrine;
using Obmelia.PlayScene.Shrine.MessyMainSector;
using Obmelia.UI.Shrine;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Host
{
    public static partial class Scenes
    {
        // The messy shrine: its pieces of trash and grass lie in the sector; a click opens the cleaning close-up
        static partial void BuildShrineCleaning(PlayParts parts, Transform sector)
        {
            // The search includes inactive ancestors. When no Shrine is found, a "Messy" one is
            // made inside the sector with an empty sector dictionary.
            var shrine = sector.GetComponentInParent<Shrine>(true);
            if (shrine == null)
            {
                shrine = Add<Shrine>(sector, "Messy");
                shrine._sectors = new();
            }
            var cleaning = Add<ShrineCleaning>(shrine.transform, "Cleaning");
            var ui = Add<UIShrineCleaning>(parts.Canvas, "ShrineCleaningUI");
            ui.gameObject.AddComponent<CanvasGroup>();
            ui.gameObject.SetActive(false);
            ui._cleaning = cleaning;
            ui._closeButton = Add<Button>(ui.transform, "Close");
            shrine._uiShrineCleaning = ui;

            // Only rows at even indices are kept: a table of 5 rows gives pieces from rows 0, 2
            // and 4, so 3 trashes.
            var pieces = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(gpm.Table.ShrineMessyTable, (row, i) => i % 2 == 0));
            cleaning._trashes = new ShrineTrash[pieces.Length];
            ui._trashButtons = new Button[pieces.Length];
            for (int i = 0; i < pieces.Length; i++)
            {
                // Trash i and button i share the row's Sprite name and index, which is how a
                // button corresponds to its trash.
                var trash = cleaning._trashes[i] = Add<ShrineTrash>(shrine.transform, pieces[i].Sprite);
                trash._bubble = Go(trash.transform, "Bubble");
                trash._spriteRenderer = trash.gameObject.AddComponent<SpriteRenderer>();
                ui._trashButtons[i] = Add<Button>(ui.transform, pieces[i].Sprite);
            }
            // Init runs only after every trash slot is filled.
            cleaning.Init(shrine);
            parts.Manager._managers.Add(ui);
        }
    }
}
