/*
 * A zero-cost skill that, once the SkillBase activation check passes, registers a fish-fight-time
 * buff with the shared BuffManager under the key nameof(Bait4). Deactivate removes the buff under
 * that same key, so the two calls must use one identical key to pair up. LevelUp only defers to
 * the base check.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class Bait4 : SkillBase
    {
        public override string Name
        {
            get { return "鱼竿等级Ⅳ"; }
        }

        /// <summary>
        /// Feeds both the Description text and the amount given to BuffManager, so a value of 1
        /// shows as "+1" and also applies 1.
        /// </summary>
        public const int IncreaseFishFightTime = 1;
        public override string Description
        {
            get { return $"钓鱼的挣扎时间+{IncreaseFishFightTime}秒"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }

        public override string IconName
        {
            get
            {
                return "Fishing_Rod";
            }
        }

        public override bool Activate()
        {
            if (base.Activate() == false)
                return false;

            //增加钓鱼的时间
            Buff.BuffManager.Instance.Add(BuffID.FishFightTimeIncrease, nameof(Bait4),
                Bait4.IncreaseFishFightTime);

            return true;
        }

        public override bool Deactivate()
        {
            if (base.Deactivate() == false)
                return false;

            //减少钓鱼的时间
            Buff.BuffManager.Instance.Remove(BuffID.FishFightTimeIncrease,
                nameof(Bait4));

            return true;
        }

        public override bool LevelUp()
        {
            if (base.LevelUp() == false)
                return false;

            return true;
        }
    }
}
