using System.Runtime.CompilerServices;
using DG.Tweening;

namespace Obmelia.PlayScene.Hotel
{
    // A kept fade sequence played forward (fade in) or backward (fade out), alternately
    public static class SortFadeSequenceExtensions
    {
        static readonly ConditionalWeakTable<Sequence, StrongBox<bool>> Backwards = new();

        // Plays the fade the way it points now; the returned wait lasts as long as the fade
        public static Sequence MoveToCurrentSortingOrderAndReverseSequence(this Sequence sequence)
        {
            if (Backwards.GetOrCreateValue(sequence).Value) sequence.PlayBackwards();
            else sequence.Restart();
            return DOTween.Sequence().AppendInterval(sequence.Duration());
        }

        public static Sequence OppositeSequence(this Sequence sequence)
        {
            var backwards = Backwards.GetOrCreateValue(sequence);
            backwards.Value = !backwards.Value;
            return sequence;
        }
    }
}
