using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // The hotel back-room objects' place data, bubble, self-play steps, collider and the look shown while work waits
        [SerializeField] public SpotObjectData _spotObjectData = new();
        [SerializeField] public BubbleData _bubbleData;
        [SerializeField] public LocalAutoPlay[] _localAutoPlays;
        public bool _runAutoPlay = true;
        /// <summary>
        /// The collider the back-room object is clicked through.
        /// </summary>
        [SerializeField] public Collider2D _collider;
        [SerializeField] public InteractBubble _bubble;
        [SerializeField] public IShowable _normalDisplay;

        // Run when the player confirms the object's bubble
        public Action _clickCallback;

        // The hotel the object stands in
        public Hotel.Hotel _hotel => GetComponentInParent<Hotel.Hotel>(true);

        // The player uses the object: its chore (mini-game) is played; true when cleared
        public UniTask<bool> Interact() => WorkAsync();

        // An object that an earlier chore brought out: shown from now on
        public void RegisterShowability()
        {
            // The object is made usable before it is shown, so it can be used as soon as it
            // appears.
            Interactable = true;
            Show();
        }
    }
}
