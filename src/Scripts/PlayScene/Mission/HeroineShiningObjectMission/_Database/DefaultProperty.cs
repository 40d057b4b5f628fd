namespace Obmelia.PlayScene.UI
{
    // Gives a mission the properties it lacks (the first map layer)
    public static class DefaultProperty
    {
        public static void ApplyProperties(MissionDTO dto)
        {
            if (!dto.GetProperty<MissionPropertyLayer>(0, out _)) dto.AddProperty(new MissionPropertyLayer());
        }
    }
}
