using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class AudioManager
    {
        // The music a story event replaced, played again when it ends
        public AudioClip _prevBgm;

        public bool IsPlayBGM(AudioClip clip) => _bgmSource.clip == clip && _bgmSource.isPlaying;

        public void PlayBGM(AudioClip clip)
        {
            _prevBgm = _bgmSource.clip;
            PlayAudioClip(clip, AudioType.BGM);
        }

        public void ReturnPrevBGM()
        {
            if (_prevBgm != null) PlayAudioClip(_prevBgm, AudioType.BGM);
            else _bgmSource.Stop();
            _prevBgm = null;
        }
    }
}
