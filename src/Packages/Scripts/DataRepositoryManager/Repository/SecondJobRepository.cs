/*
 * Holds the player's cost amounts, keyed by CostID, and gives a new game its starting amounts. The
 * keyed base load seeds one CostDTO per CostID, and the override then fills three of those
 * entries, but only when no saved data was passed.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class CostDTO : IDTO<CostID>
    {
        public CostID id;
        public int Amount = 0;

        public CostDTO() { }
        public CostDTO(CostID id, int amount) { this.id = id; Amount = amount; }

        public CostID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<CostID> Clone()
        {
            var dto = new CostDTO();

            dto.id = id;
            dto.Amount = Amount;

            return dto;
        }
    }

    public class CostRepository : RepositoryBase<CostDTO, CostID>
    {
        // A new game starts with full action points and vitality
        public override void LoadData(Newtonsoft.Json.Linq.JToken data)
        {
            base.LoadData(data);
            // A non-null token means a save supplied the amounts, so the starting values are
            // skipped. They apply only after LoadData(null), when base.LoadData has just seeded
            // every CostID entry for the indexer below to find.
            if (data != null) return;
            this.data[CostID.AP].Amount = 3; // AP.BaseMaxAmount
            this.data[CostID.Vitality].Amount = 50; // Vitality.BaseMaxAmount
            this.data[CostID.Level].Amount = 1; // initHaveCost of the Level in CostManager.Init
        }
    }
}
