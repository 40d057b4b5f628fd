/*
 * Starts and stops a scene's background music and ambience from inspector-set clips. Each channel
 * is gated by its own enable flag, and ConditionalField shows a clip field only when its flag is
 * ticked.
 */
using Cysharp.Threading.Tasks;
using MyBox;
using UnityEngine;

namespace Obmelia
{
    public class SoundPlayStarter : MonoBehaviour, ISoundPlayer
    {
        [SerializeField] public bool _bgmSoundEnable;
        [SerializeField] public bool _ambienceSoundEnable;
        
        [SerializeField] 
        [ConditionalField(nameof(_bgmSoundEnable))]
        public AudioClip _bgmSoundClip;
        
        [SerializeField] 
        [ConditionalField(nameof(_ambienceSoundEnable))]
        public AudioClip _ambienceSoundClip;


        public void PlayAudio()
        {
            // Plays once without looping, since the loop argument is left at its default.
            if (_bgmSoundEnable)
                SoundManager.Instance.Play(SoundType.BGM, _bgmSoundClip);
            if (_ambienceSoundEnable)
                SoundManager.Instance.Play(SoundType.Ambience, _ambienceSoundClip);
        }

        public void StopAudio()
        {
            // Stops the whole channel, including clips started elsewhere, not only this
            // component's clip.
            if (_bgmSoundEnable)
                SoundManager.Instance.Stop(SoundType.BGM);
            if (_ambienceSoundEnable)
                SoundManager.Instance.Stop(SoundType.Ambience);
        }
    }
}
