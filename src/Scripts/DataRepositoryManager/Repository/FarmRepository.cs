/*
 * Stores the backyard plots, one FarmDTO per FarmID holding the planted crop, its state and when
 * it was sown, plus a single record listing which plots are open. Plot records go through the
 * keyed base, which seeds every FarmID on load and copies data in and out. The equipment record
 * uses the single-record base. Each repository's ShowAllData logs what it holds.
 */
using Obmelia.PlayScene.LightHouse.Backyard;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class FarmDTO : IDTO<FarmID>
    {
        /// <summary>
        /// The Max default is seen only on a DTO built directly; the keyed load sets id from the
        /// seeding key.
        /// </summary>
        public FarmID id = FarmID.Max;
        /// <summary>
        /// None marks an empty plot. The manager's crop-growth helper skips plots whose CropID is
        /// None or Max.
        /// </summary>
        public ItemID CropID = ItemID.None;
        public FarmState State = FarmState.Max;

        public int SeedDay = 0;
        public  TimeID SeedTime = TimeID.None;

        public FarmID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }

        public IDTO<FarmID> Clone()
        {
            var dto = new FarmDTO();
            dto.id = this.id;
            dto.CropID = this.CropID;
            dto.State = this.State;

            dto.SeedDay = this.SeedDay;
            dto.SeedTime = this.SeedTime;

            return dto;
        }
    }

    public class FarmRepository : RepositoryBase<FarmDTO, FarmID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 텃밭 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key}\n" +
                    $"FarmID - ({pair.Value.id})\n" +
                    $"Crops - ({pair.Value.CropID})\n" +
                    $"State - ({pair.Value.State})\n"
                    );
            }
            SELREVANDebug.Log("====== 텃밭 Data  End ======");
        }
    }

    public class FarmEquipDTO : IDTO
    {
        /// <summary>
        /// A new game opens Farm01 only.
        /// </summary>
        public List<FarmID> AvailableFarmIDs =
        new()
        {
            FarmID.Farm01
        };

        public IDTO Clone()
        {
            var dto = new FarmEquipDTO();

            dto.AvailableFarmIDs = new List<FarmID>(this.AvailableFarmIDs);

            return dto;
        }
    }

    public class FarmEquipRepository : RepositoryBase<FarmEquipDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log("===== 농기구 Data = Start =====");

            SELREVANDebug.Log($"Available Farm IDs :\n");
            foreach (var id in data.AvailableFarmIDs)
            {
                SELREVANDebug.Log($"{id} ");
            }

            SELREVANDebug.Log("===== 농기구 Data = Start =====");
        }
    }
}
