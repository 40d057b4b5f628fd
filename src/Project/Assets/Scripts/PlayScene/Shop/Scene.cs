/*
 * Thin static fronts over CostManager, ItemManager and DataRepositoryManager that hand back the
 * managers' own results; Box also logs each change with the reason given by its caller.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The play scene's wallet, item box and learned skills, as used by shops and skills.
    public static partial class Scene
    {
        public static class Gold
        {
            public static bool GetGold(int amount) => CostManager.Instance.GainCost(CostID.Gold, amount);
            public static bool ConsumeGold(int amount) => CostManager.Instance.UseCost(CostID.Gold, amount);
        }

        public static class Box
        {
            public static bool Earn(ItemID itemID, int amount, string reason)
            {
                // Logged before the manager is asked, so a refused change is logged too.
                Debug.Log($"[Box] +{amount} {itemID} ({reason})");
                return ItemManager.Instance.IncreaseIHave(itemID, amount);
            }

            public static int Consume(ItemID itemID, int amount, string reason)
            {
                Debug.Log($"[Box] -{amount} {itemID} ({reason})");
                return ItemManager.Instance.DecreaseIHave(itemID, amount);
            }
        }

        public static class GolemSkill
        {
            public static bool AddSkill(SkillID skillID) => SetLearned(skillID, true);
            public static bool RemoveSkill(SkillID skillID) => SetLearned(skillID, false);

            /// <summary>
            /// Returns false and writes nothing when the skill has no data or already holds the
            /// requested state; for example, AddSkill on a skill already learned leaves the
            /// repository untouched and returns false.
            /// </summary>
            public static bool SetLearned(SkillID skillID, bool learned)
            {
                var data = DataRepositoryManager.Instance.GetSkillData(skillID);
                if (data == null || data.Learned == learned) return false;
                data.Learned = learned;
                DataRepositoryManager.Instance.UpdateSkillData(data);
                return true;
            }
        }
    }
}
