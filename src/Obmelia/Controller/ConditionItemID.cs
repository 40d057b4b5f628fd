namespace Obmelia.Controller
{
    // Items handed over in cutscenes
    public enum ConditionItemID { Item_Chikusei }
}
