/*
 * Holds how many of each item the player has, one record per ItemID, in a keyed repository.
 * ItemDTO.Clone keeps the copies handed to callers apart from the stored records. ShowAllData logs
 * every count from a cloned snapshot.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class ItemDTO : IDTO<ItemID>
    {
        public ItemID id;
        /// <summary>
        /// Held count for this item. A new game starts every entry at 0, because the keyed LoadData
        /// builds each record from its id alone.
        /// </summary>
        public int IHave = 0;

        public ItemID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<ItemID> Clone()
        {
            var dto = new ItemDTO();

            dto.id = id;
            dto.IHave = IHave;

            return dto;
        }

    }

    public class ItemRepository : RepositoryBase<ItemDTO, ItemID>
    {

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 가지고 있는 Item Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"아이템 보유중 - ({pair.Value.IHave})\n"
                    );
            }
            SELREVANDebug.Log("====== 가지고 있는 Item Data  End ======");
        }
    }
}
