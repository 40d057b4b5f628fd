using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Content.Fishing
{
    // The fishing rules other systems answer: story questions solved by a catch, and which fish may bite
    public class AccessorFactory : MonoBehaviourSingleton<AccessorFactory>
    {
        public readonly StoryAccess StoryAccessor = new();
        public readonly CheckAccess CheckAccessor = new();

        public class StoryAccess
        {
            public readonly HashSet<QuestionID> SucceededQuestionIDs = new();

            public void SucceedQuestionID(QuestionID questionID) => SucceededQuestionIDs.Add(questionID);
        }

        public class CheckAccess
        {
            // a rare-colour fish never swims in by itself: it only replaces its plain fish (Fishing.RollIrochi)
            public bool IsAvailableFishID(FishID fishID) =>
                FishingHandler.Instance._fishes.ContainsKey(fishID) && !FishingHandler.Instance.IsIrochi(fishID);
        }
    }

    // The princess's questions answered by the garbage fished up
    public enum QuestionID
    {
        Feta_Princess_Can9_1, Feta_Princess_BlackCoin10_1, Feta_Princess_BlackBrackShoe11_1, Feta_Princess_Card12_1,
        Feta_Princess_Paper13_1, Feta_Princess_BlackInaSock14_1, Feta_Princess_Plastic15_1, Feta_Princess_Toothbrush20_1,
    }

    public static class RandomHelper
    {
        // weighted pick of the list's values
        public static T Winner_Number<T>(List<RandomData<T>> datas) => datas.GetRandomData();
    }
}
