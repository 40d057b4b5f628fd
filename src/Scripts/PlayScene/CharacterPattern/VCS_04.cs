namespace Obmelia.PlayScene.CharacterPattern
{
    // The visual controls of Takane's room at night: shadows and the half-body effects
    public static class VCS_04
    {
        public static bool ShadowsOn = true, HalfVFXsActive = true;

        public static void SetAllShadowOff() => ShadowsOn = false;
        public static void SetActiveHalfVFXs(bool active) => HalfVFXsActive = active;
    }
}
