using DG.Tweening;
using Obmelia.PlayScene.Board;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    // The player's party walking the hotel's back rooms, led by its lead character
    public class PartyCharacter : MonoBehaviour
    {
        [SerializeField] public CharacterAnimation _characterAnimation;

        public CharacterAnimation CharacterAnimation => _characterAnimation;

        public PartyCharacter GetCharacter(PartyMemberID memberID) => this;

        // The member walks (facing the direction) to the destination over the duration, after the delay, then waits the rest
        public Sequence PlayCharacterMove(PartyMemberID memberID, Vector2 direction, bool run, Transform destination, float duration, float delay, float rest = 0f)
        {
            var animation = GetCharacter(memberID).CharacterAnimation;
            return DOTween.Sequence()
                .AppendInterval(delay)
                .AppendCallback(() => animation.FlipX(direction.x > 0))
                .Append(animation.transform.DOMove(destination.position, duration))
                .AppendInterval(rest);
        }
    }
}
