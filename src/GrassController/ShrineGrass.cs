/*
 * Makes one spot object stand for all the shrine grass: showing or hiding it applies its own base
 * state and then does the same to the long grass and the short grasses.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    /// <summary>
    /// 전체 잔디를 관장하는 잔디 오브젝트
    /// </summary>
    public class ShrineGrass : SpotObject
    {
        [SerializeField]
        private ShrineLongGrass _longGrass;
        [SerializeField]
        private ShrineShortGrasses _shortGrasses;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            base.Show();
            _longGrass.Show();
            _shortGrasses.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            base.Hide();
            _longGrass.Hide();
            _shortGrasses.Hide();
        }
    }
}
