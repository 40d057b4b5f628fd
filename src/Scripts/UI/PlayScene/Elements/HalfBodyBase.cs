/*
 * Base for half-body portraits. Show only activates the object, and the emotion and talk hooks do
 * nothing unless a subclass overrides them, so callers can invoke them on any portrait.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract partial class HalfBodyBase : MonoBehaviour
    {
        public virtual void SetEmotion(HalfBodyEmotion emotion)
        {
            // Dummy
        }

        public virtual void Show(float duration)
        {
            gameObject.SetActive(true);
        }
        public virtual void StartTalk()
        {
            // Dummy
        }
        public virtual void StopTalk()
        {
            // Dummy
        }
    }
}
