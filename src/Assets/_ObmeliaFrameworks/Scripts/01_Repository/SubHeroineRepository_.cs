/*
 * Per-record data and its repository type, keyed by SubHeroineID. Clone is a memberwise copy, so
 * the clone and its source share one Datas dictionary.
 */
using System.Collections.Generic;

namespace Obmelia
{
    public class SubHeroineDTO : IDTO<SubHeroineID>
    {
        public SubHeroineID id;
        public Dictionary<int, int> Datas;

        public SubHeroineID ID => id;

        public IDTO<SubHeroineID> Clone() => (IDTO<SubHeroineID>)MemberwiseClone();
    }

    public class SubHeroineRepository : RepositoryBase<SubHeroineDTO, SubHeroineID>
    {
    }
}
