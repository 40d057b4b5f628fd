/*
 * When the pointer enters this object, plays the shared clip registered for the selected ID.
 * Nothing plays while Playable is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace Obmelia
{
    public class GeneralHoverSoundPlayer : SoundPlayerBase, IPointerEnterHandler
    {
        [SerializeField] public GeneralSoundID _soundID;

        public void OnPointerEnter(PointerEventData eventData)
        {
            if(!Playable) return;
            
            SoundManager.Instance.Play(_soundID);
        }
    }
}
