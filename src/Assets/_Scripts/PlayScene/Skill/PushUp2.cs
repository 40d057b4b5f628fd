/*
 * Defines the second push-up skill tier with a maximum vitality bonus. Activate, Deactivate and
 * LevelUp each return false and change no state.
 */
namespace Obmelia.PlayScene.Skill
{
    public class PushUp2 : SkillBase
    {
        /// <summary>
        /// This is twice tier 1's 5 and two-thirds of tier 3's 15.
        /// </summary>
        public const int IncreaseMaxVitalityAmount = 10;
        public override string Name { get; }
        public override string Description { get; }
        public override int NeedGold { get; }
        public override string IconName { get; }
        public override bool Activate() { return false; }
        public override bool Deactivate() { return false; }
        public override bool LevelUp() { return false; }
    }
}
