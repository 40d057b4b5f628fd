using UnityEngine;

namespace Obmelia.PlayScene
{
    // The second floor of the house as Asami's story leaves it; it joins Asami's own objects after her story
    public class AsamiSecondFloor : MonoBehaviour
    {
    }
}
