namespace Obmelia.GameSystem
{
    // Which of the bathroom's NPC idle spots are taken (set by whoever sits there)
    public static class OperateNPC
    {
        public static bool npcIdle1;
        public static bool npcIdle3;
    }
}
