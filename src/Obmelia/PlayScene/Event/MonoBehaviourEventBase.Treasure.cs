using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // What the treasure nights keep on their base: whether their stage is shown, the stage objects (names kept from the
    // obfuscated build: wip the tree fires, wiq the trees, wir the blocks, wis the stage root) and the virtual cameras
    public abstract partial class MonoBehaviourEventBase
    {
        public bool _activated;
        [SerializeField] public Transform wip;
        [SerializeField] public Transform wiq;
        [SerializeField] public Transform wir;
        [SerializeField] public GameObject wis;
        /// <summary>
        /// Created with the component and never replaced. Callers change its contents, not the
        /// reference.
        /// </summary>
        public readonly ProCamera.Settings _proCamera = new();
    }
}
