using MPack;
using Spine.Unity;
using TR0Framework;
using UnityEngine;

namespace Obmelia.PlayScene.MioHome
{
    // A resident of Mio's home (her rabbit): its Spine figure, the warp effect that plays when it is touched, and the
    // play scene's parts it talks through
    public abstract class NPC : MonoBehaviour
    {
        [SerializeField] public SkeletonAnimation _spine;
        [SerializeField] public Animator devilAnimator;
        [SerializeField] public GameObject _devil;
        public bool interactable = true;

        public abstract NpcID ID { get; }

        public static GamePlayData gamePlayData => GamePlayData.Instance;
        public static GamePlayScene gamePlayScene => GamePlayScene.Instance;
        public static GamePlayUIRoot gamePlayUIRoot => GamePlayUIRoot.Instance;
        public static TouchSystem gamePlayTouch => TouchSystem.Instance;
        public static TouchSystem _touch => TouchSystem.Instance;

        public virtual void ApplyPlayData() { }

        public virtual void Show() => gameObject.SetActive(true);
    }
}
