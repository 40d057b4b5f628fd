namespace Sinari.UI
{
    // The Sinari stories' names: the status icons over a figure, their scenes, who speaks, what a figure is doing at a spot
    // and the stories' small windows
    public static class SinariEnums
    {
        public enum IconType { Wait, Talk, Work }

        public enum SceneName { main_room }

        public enum CharacterID { Player, Asami, Mio, Takane, Yoshiko, Julia, Shio }

        public enum ActionState { Idling, Busy }

        public enum UIID { Balloon }
    }
}
