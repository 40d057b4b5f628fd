namespace Obmelia.GameSystem
{
    // The app's audio numbering: the voices the events wait on and the effects they play (clips named after them)
    public static class AppAudioSource
    {
        public static class Enums
        {
            public enum VoiceNumber { Voice8 }
            public enum SeType { Event_Top2_Up_A }
            public enum SystemSeType { None, Demo_event_001_Loop, Event_Walk_000 }
        }
    }
}
