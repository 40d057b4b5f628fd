using Obmelia;
using UnityEngine;

namespace Sinari.Audio
{
    // An event's sound player: its group's music track takes over the playing music
    public class SoundPlay : MonoBehaviour
    {
        [SerializeField] public SoundGroup _group = new();

        public void Overwrite()
        {
            if (_group.Track2 != null) SoundManager.Instance?.Play(SoundType.BGM, _group.Track2, true);
        }
    }
}
