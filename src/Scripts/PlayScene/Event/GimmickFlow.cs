using UnityEngine;

namespace object_data
{
    // The steps of an event gimmick's animation flow
    public class GimmickFlow
    {
        public int Count = 3;
        public int Step;

        public void ToStart() => Step = 0;
        public void ToEnd() => Step = Count - 1;
        public void ProcessNext() => Step = Mathf.Min(Step + 1, Count - 1);
        public void ProcessPrev() => Step = Mathf.Max(Step - 1, 0);
    }
}
