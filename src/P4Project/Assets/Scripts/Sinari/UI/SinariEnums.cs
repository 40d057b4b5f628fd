namespace Sinari.UI
{
    // The Sinari stories' names: the status icons over a figure, their scenes and who speaks
    public static class SinariEnums
    {
        public enum IconType { Wait, Talk, Work }

        public enum SceneName { main_room }

        public enum CharacterID { Player, Asami }
    }
}
