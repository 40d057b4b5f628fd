using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    // The body's animator, shown or hidden as the fish's look (known or still unknown) requires
    public abstract partial class FishBody
    {
        [SerializeField] public Animator animator;
        public Motion _currentMotion = new();

        public void Activate() => gameObject.SetActive(true);
        public void Deactivate() => gameObject.SetActive(false);

        // the body's current motion: time4P4 is the length of one full motion cycle in seconds
        public class Motion
        {
            public float time4P4 = 0.5f;
        }
    }
}
