using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Obmelia
{
    public static class ObmeliaExtensions
    {
        public static TData GetRandomData<TData>(this List<RandomData<TData>> randomDatas) => default;
    }
}
