using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine
{
    // The shrine scripts' short names for the game's managers
    public static class gpm
    {
        public static readonly Obmelia.UI.Tutorial.Guide Guide = new();

        public static class PlayData
        {
            public static class GameData
            {
                // the live record (the repository hands out copies); a new game finds the whole messy table lying
                public static ShrineCleaningDTO ShrineCleaningDTO
                {
                    get
                    {
                        var dto = DataRepositoryManager.Instance._shrineCleaningRepository.data;
                        if (!dto.CleanCompleted && dto.CleanCount == 0 && dto.ShrineTrashIDs.Count == 0)
                            dto.ShrineTrashIDs.AddRange(Table.GetShrineMessyTable().Select(row => row.TrashID).Distinct());
                        return dto;
                    }
                }
            }
        }

        public static class Inventory { public static bool EnoughAmount(ItemID id, int amount) => DataManager.Instance.Item.UseItemCount(id) >= amount; }

        public static class Table
        {
            // Each piece of the messy shrine, as it lies and once cleaned
            public static readonly List<(int TrashID, string Sprite)> ShrineMessyTable = new()
            {
                (0, "Leaves"), (0, "LeavesCleaned"), (1, "Cans"), (1, "CansCleaned"),
                (2, "LongGrass"), (2, "LongGrassCut"), (3, "ShortGrasses"), (3, "ShortGrassesCut"),
            };

            public static List<(int TrashID, string Sprite)> GetShrineMessyTable() => ShrineMessyTable;
        }

        public static class Ability
        {
            // Spends the player's action points; usePerfectly refuses when fewer than the amount are left
            public static UniTask<bool> ConsumeActionPoint(int amount, bool playAnimation = false, bool usePerfectly = true, bool showAPChange = false)
            {
                var costs = CostManager.Instance;
                var have = costs != null ? costs.GetHaveAmount(CostID.AP) : 0;
                if (have <= 0 || (usePerfectly && have < amount)) return UniTask.FromResult(false);
                return UniTask.FromResult(costs.UseCost(CostID.AP, Math.Min(amount, have)));
            }
        }

        public static class PlayScene
        {
            // A UI taken out of the player's hands while it animates, then handed back
            public static void UnControlUI(ClosableUI ui) => SetControl(ui, false);
            public static void ControlUI(ClosableUI ui) => SetControl(ui, true);

            static void SetControl(ClosableUI ui, bool control)
            {
                var group = ui.GetComponent<CanvasGroup>();
                if (group != null) group.interactable = group.blocksRaycasts = control;
            }

            public static class Spot
            {
                // The close-up views of a spot: the messy shrine's opens its cleaning UI
                public static UniTask MoveToAsync(Define.SpotType type, System.Threading.CancellationToken cancellationToken = default) => SwitchSector(type);
                public static async UniTask SwitchSector(Define.SpotType type)
                {
                    if (type != Define.SpotType.ShrineMessyMainCleaning) return;
                    var shrine = UnityEngine.Object.FindObjectsOfType<Shrine>(true).FirstOrDefault(s => s._uiShrineCleaning != null);
                    if (shrine != null) await shrine._uiShrineCleaning.OpenUI();
                }
            }
        }

        public static class UISound
        {
            public static void Play(AudioClip clip) => Obmelia.UI.UISound.Play(clip);
        }
    }
}
