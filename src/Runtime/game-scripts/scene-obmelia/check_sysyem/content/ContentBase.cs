/*
 * Base for a playable piece of content on a GameObject: it keeps its ContentID, clears IsEnd and
 * then calls StartContent when played, and hides its own object on reset.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Content
{
    public abstract class ContentBase : MonoBehaviour, IContent, IInitializable<ContentID>
    {
        public ContentID _contentID;
        
        public abstract void StartContent();
        public abstract void EndContent();
        
        public ContentID ID
        {
            get => _contentID;
            set => _contentID = value;
        }

        public bool IsEnd { get; set; }

        public virtual void PlayContent()
        {
            IsEnd = false;
            StartContent();
        }

        public virtual void Init(ContentID contentID)
        {
            ID = contentID;
        }

        public virtual bool ResetContent()
        {
            // activeInHierarchy is also false when a parent is inactive; in that case false is
            // returned and the object's own active flag is left unchanged.
            if (gameObject.activeInHierarchy == false)
            {
                return false;
            }
            else
            {
                gameObject.SetActive(false);
                return true;
            }
        }
    }
}
