/*
 * Records each event's state and the day it was completed, keyed by EventID. The keyed base seeds
 * one entry per EventID on load and works on clones. ShowAllData logs every entry's state and
 * completion day.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class EventDTO : IDTO<EventID>
    {
        public EventID id;
        /// <summary>
        /// Has no initialiser, so a seeded entry holds the enum's zero value until a save or an
        /// update sets it.
        /// </summary>
        public EventState State;
        public int CompleteDay = 0;

        public EventID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<EventID> Clone()
        {
            var dto = new EventDTO();

            dto.id = id;
            dto.State = State;
            dto.CompleteDay = CompleteDay;

            return dto;
        }
    }

    public class EventRepository : RepositoryBase<EventDTO, EventID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 이벤트 시스템 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"State - ({pair.Value.State})\n" +
                    $"CompleteDay = ({pair.Value.CompleteDay})\n"
                    );
            }
            SELREVANDebug.Log("====== 이벤트 시스템 Data  End ======");
        }


    }
}
