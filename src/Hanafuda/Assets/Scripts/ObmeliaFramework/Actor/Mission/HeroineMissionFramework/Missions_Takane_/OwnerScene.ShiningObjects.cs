/*
 * Gives the shining-object missions static access to the current play scene through nested views.
 * Each view reads a manager singleton on every access rather than caching it. Most views fall back
 * to an empty result when their manager is missing: zero sectors, SpotID.None, SettingError, or no
 * action run.
 */
using System.Linq;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Manager
{
    public enum NarrationSceneResult { Success, SettingError }

    // The play scene as the shining-object missions see it
    public static partial class OwnerScene
    {
        public static ShiningObjectController ShiningObjectController => ShiningObjectController.Instance;
        public static readonly DungeonView Dungeon = new();
        public static readonly Narrations NarrationEventController = new();
        public static readonly SpotView CurrentSpot = new();
        public static readonly Dialogs Dialog = new();
        public static readonly Money Condition = new();

        // The spot the player is in
        public class DungeonView
        {
            /// <summary>
            /// Counts the current spot's sectors. The count is zero when there is no SpotManager,
            /// when the current spot has no entry, or when that entry is null.
            /// </summary>
            public int SectorCount => SpotManager.Instance != null && SpotManager.Instance._spots.TryGetValue(SpotManager.Instance.CurrentSpot, out var spot) && spot != null ? spot.Sectors.Count : 0;
        }

        public class SpotView
        {
            /// <summary>
            /// Returns the view itself, so callers going through SpotSceneData.SpotId read the same
            /// live value.
            /// </summary>
            public SpotView SpotSceneData => this;
            public SpotID SpotId => SpotManager.Instance != null ? SpotManager.Instance.CurrentSpot : SpotID.None;
        }

        public class Narrations
        {
            // Plays the event's talk; a scene without events can't
            public async UniTask<NarrationSceneResult> StartNarrationEventAsync(EventID eventID)
            {
                // Both managers must exist, although only DialogueManager plays the talk; if
                // either is missing, nothing plays.
                if (DialogueManager.Instance == null || EventManager.Instance == null) return NarrationSceneResult.SettingError;
                await DialogueManager.Instance.Play(eventID);
                return NarrationSceneResult.Success;
            }
        }

        public class Dialogs
        {
            // The options as buttons of the selection popup; the chosen one's action runs
            public async UniTask OpenOptionDialogAsync(OptionDialog.Parameter parameter)
            {
                int chosen = await OptionDialog.Ask(parameter);
                // Nothing runs when no popup exists (index -1) or when the index is past the end
                // of PointerActions; a null action is skipped.
                if (chosen >= 0 && chosen < parameter.PointerActions.Length) parameter.PointerActions[chosen]?.Invoke();
            }
        }

        public class Money
        {
            /// <summary>
            /// A negative amount spends gold instead, so -30 calls UseCost with 30; the result is
            /// whatever the cost manager returns.
            /// </summary>
            public bool IncreaseAmountOfMoney(int amount) => amount >= 0
                ? CostManager.Instance.GainCost(CostID.Gold, amount)
                : CostManager.Instance.UseCost(CostID.Gold, -amount);
        }
    }
}
