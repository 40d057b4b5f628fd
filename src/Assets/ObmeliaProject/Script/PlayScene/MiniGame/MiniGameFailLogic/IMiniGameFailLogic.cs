/*
 * Base for mini-game fail rules. Init keeps the mini-game to report failure to, and subclasses
 * implement resetting, starting and stopping the check.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract class MiniGameFailLogicBase : MonoBehaviour, IMiniGameFailLogic, IInitializable<IMiniGame>
    {
        public IMiniGame _miniGame;

        public abstract void ResetState();
        public abstract void StartCheckFail();
        public abstract void EndCheckFail();

        public virtual void Init(IMiniGame miniGame)
        {
            _miniGame = miniGame;
        }
    }
}
