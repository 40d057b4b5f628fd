using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 빛나는 오브젝트 정보입니다.
    /// </summary>
    public class ShiningObject : ShiningObjectBase
    {
    }
}
