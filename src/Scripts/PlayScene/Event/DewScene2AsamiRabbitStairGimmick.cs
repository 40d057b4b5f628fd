using UnityEngine;

namespace Constants.Gimmick
{
    // The rabbit stairs of Asami's space ship scene: its two effects, the glow and the black cover; the last one enabled is the scene's
    public class DewScene2AsamiRabbitStairGimmick : MonoBehaviour
    {
        public static DewScene2AsamiRabbitStairGimmick LastInstance;

        [SerializeField] public GameObject _efc1;
        [SerializeField] public GameObject _efc2;
        [SerializeField] public GameObject _glow;
        [SerializeField] public GameObject _blk;

        void OnEnable() => LastInstance = this;
    }
}
