/*
 * Base for scene events. Init stores the EventID, and by default Activate, Deactivate and Play
 * defer to ActivateDefault, DeactivateDefault and PlayScenario, which subclasses may override.
 * CheckReference reports a null reference, and Complete ties into the gallery.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event
{
    public abstract partial class MonoBehaviourEventBase : MonoBehaviour, IEvent, IInitializable<EventID>
    {
        public EventID EventID;

        public virtual bool Activate() => ActivateDefault();

        public virtual bool Deactivate() => DeactivateDefault();

        public virtual UniTask Play(bool isGallery) => PlayScenario(isGallery);

        public virtual string GalleryName => null;

        /// <summary>갤러리 씬에서 해당 이벤트(튜토리얼, 플래시백, 합창 등)을 등록할 수 있는가 체크합니다.<br/>
        /// GalleryHandler에게 사용됩니다.</summary>
        public virtual bool CanSet => true;
        
        public virtual void Init(EventID eventID)
        {
            EventID = eventID;
        }

        /// <summary>
        /// Unity's == null also matches destroyed objects; the log names the event type, the field
        /// name and the EventID, with this object as context.
        /// </summary>
        public void CheckReference(UnityEngine.Object obj, string name)
        {
            if (obj == null)
            {
                string debugString = $"MonobehaviourEventType : <color=red>{GetType()}</color>" 
                    + $"\nInvalid Reference : <color=red>{name}</color>"
                    + $"\nID : <color=red>{EventID}</color>";

                Debug.LogError(debugString, this);
            }
        }

        /// <summary>
        /// Gallery mode is read from whether a GallerySceneHandler instance exists.
        /// </summary>
        public bool IsGallery()
        {
            return GallerySceneHandler.Instance != null;
        }

        /// <summary>
        /// In the gallery, asks GalleryController to check whether all events are complete; returns
        /// true either way.
        /// </summary>
        public virtual async UniTask<bool> Complete()
        {
            if(IsGallery())
            {
                GalleryController.CheckAllEventCompleted();
            }

            return true;
        }
    }
}
