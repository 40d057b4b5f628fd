/*
 * Plays an assigned clip on the SFX channel when this UI object is clicked, unless its inherited
 * Playable flag is off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia
{
    public class ClickSoundPlayer : SoundPlayerBase, IPointerClickHandler
    {
        [SerializeField] public AudioClip _audioClip;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Playable) return;
            
            SoundManager.Instance.Play(SoundType.SFX, _audioClip);
        }
    }
}
