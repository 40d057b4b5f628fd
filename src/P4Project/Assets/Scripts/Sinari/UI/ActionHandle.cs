namespace Sinari.UI
{
    // What each figure does at each spot (slots: BasicData.SpotToIDLoad)
    public class ActionHandle
    {
        public class Slot { public SinariEnums.ActionState ActionState; }

        public readonly Slot[] LocationDataArray;

        public ActionHandle(int slots)
        {
            LocationDataArray = new Slot[slots];
            for (int i = 0; i < slots; i++) LocationDataArray[i] = new Slot();
        }
    }
}
