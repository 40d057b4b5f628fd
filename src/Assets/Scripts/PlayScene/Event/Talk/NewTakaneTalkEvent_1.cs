/*
 * Holds the Inspector-assigned scene objects for this talk event: the room, the starting SD figure
 * and Spine half-body, and the cloud and character objects. It also keeps a DOTween sequence and
 * the saved SD transform values.
 */
namespace Obmelia.PlayScene.Event.Talk {
    using Cysharp.Threading.Tasks;
    using DG.Tweening;
    using Spine.Unity;
    using UnityEngine;

    public partial class NewTakaneTalkEvent_1 : NewTalkEventBase
    {
        #region UNITY INSPECTOR

        [SerializeField] public GameObject _eventTakaneRoom;
        [SerializeField] public GameObject _startSD;
        [SerializeField] public SkeletonAnimation _startHalfBody;

        [SerializeField] public GameObject _playerCloud;
        [SerializeField] public GameObject _asami1;
        [SerializeField] public GameObject _takaneCloud;
        [SerializeField] public GameObject _asami2;

        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;

        #endregion

        /// <summary>
        /// The DOTween sequence starts as null through default until one is assigned.
        /// </summary>
        public Sequence _playerCloudSequence = default;

        /// <summary>
        /// Both values are Vector3.zero through default until assigned, so reading them early gives
        /// a zero scale and the origin.
        /// </summary>
        public Vector3 _originalSDScale = default;
        public Vector3 _originalSDPosition = default;
    }
}
