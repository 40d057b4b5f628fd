/*
 * Base for a counted resource whose amount and limit live in Core; Init must run first, and Use,
 * Gain and Set each become one signed change passed to Core.Do.
 */
namespace Obmelia.PlayScene.Cost
{
    public abstract partial class CostBase : ICost, IInitializable<CostID>
    {
        public CostID _costID;
        
        // core
        public abstract string Name { get; }
        public abstract int MaxAmount { get; }
        
        // get / set
        public int HaveAmount => Core.Amount;
        public CostDTO CostData => new CostDTO(_costID, Core.Amount);
        

        public void Init(CostID costID)
        {
            _costID = costID;
            Core.Init(costID.ToString());
        }

        public bool IncreaseLimit(int amount)
        {
            return Core.IncreaseLimit(amount);
        }

        public virtual bool Use(int amount)
        {
            return Core.Do(-amount);
        }
        public virtual bool Gain(int amount)
        {
            return Core.Do(+amount);
        }
        public bool Set(int amount)
        {
            // Set turns the target into a delta: with 50 held, Set(30) calls Do(-20).
            return Core.Do(amount - Core.Amount);
        }
    }
}
