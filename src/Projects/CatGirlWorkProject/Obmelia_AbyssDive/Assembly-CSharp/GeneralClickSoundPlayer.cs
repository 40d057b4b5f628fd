/*
 * When this object is clicked, plays the shared clip registered for the selected ID through
 * SoundManager. Nothing plays while Playable is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace Obmelia
{
    public class GeneralClickSoundPlayer : SoundPlayerBase, IPointerClickHandler
    {
        [SerializeField] public GeneralSoundID _soundID;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Playable) return;

            SoundManager.Instance.Play(_soundID);
        }
    }
}
