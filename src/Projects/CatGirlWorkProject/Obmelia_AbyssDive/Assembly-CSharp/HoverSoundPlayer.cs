/*
 * When the pointer enters this object, plays its own assigned clip on the SFX channel through
 * SoundManager. Nothing plays while Playable is false.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
namespace Obmelia
{
    public class HoverSoundPlayer : SoundPlayerBase, IPointerEnterHandler
    {
        [SerializeField] public AudioClip _audioClip;

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Playable) return;
            
            SoundManager.Instance.Play(SoundType.SFX, _audioClip);
        }
    }
}
