/*
 * Bed-cleaning variant with its own name, type and guide text, gated by a flag in the shared
 * ActOnce state.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    public class CleanAsamiBed : CleanBed
    {
        public override string Name => "아사미 침대 청소하기";
        public override MiniGameType Type => MiniGameType.CleanBed_Asami;
        public override string GuideText => "이제 아사미의 침대\r\n청소를 시작해볼까요?";
        /// <summary>
        /// Reads slot 1 of the base class's _actOnce; CleanBed's Compactable uses slot 2.
        /// </summary>
        public override bool CanSet => _actOnce[1];
    }
}
