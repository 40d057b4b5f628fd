using System;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    // An empty tween bound to an object: its kill callback runs on a next frame of the game loop
    public class MagicTween
    {
        public readonly Sequence _sequence;

        /// <summary>
        /// The sequence is created with target, so it can be found or killed through that object.
        /// </summary>
        MagicTween(Component target) => _sequence = DOTween.Sequence(target);

        public static MagicTween CreateTween(Component target) => new(target);

        public MagicTween OnKill(Action action)
        {
            // DOTween keeps a single kill callback, so a second OnKill replaces the first.
            _sequence.OnKill(() => action());
            return this;
        }
    }
}
