/*
 * Holds the Inspector-assigned references for an event with two matching setups, a shrine and a
 * room, each with its own game object, particle effect and path, plus an object array, a favor
 * constant and a tween sequence.
 */
using DG.Tweening;
using PathCreation;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public partial class Takane_Wish : MonoBehaviourEventBase
    {
        [SerializeField] public           GameObject        _eventShrine;
        [SerializeField] public           ParticleSystem    _shrineEffect;
        [SerializeField] public           PathCreator       _shrineEffectPathCreator;
        [Space(10f)] [SerializeField] public GameObject        _eventTakaneRoom;
        [SerializeField] public ParticleSystem    _takaneRoomEffect;
        [SerializeField] public PathCreator       _takaneRoomEffectPathCreator;
        [Space(10f)] [SerializeField] public GameObject[] _timelyRefreshes;
        /// <summary>
        /// Because this is a const, its value is compiled into every place that reads it.
        /// </summary>
        public const  int IncreaseFavor = 3;

        /// <summary>
        /// This field is null until code assigns a DOTween sequence.
        /// </summary>
        public DG.Tweening.Sequence _effectSequence;
    }
}
