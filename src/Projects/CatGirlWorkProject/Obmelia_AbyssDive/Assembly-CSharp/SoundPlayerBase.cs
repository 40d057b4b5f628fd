/*
 * Base for the click and hover sound components. It holds a Playable switch, on by default, that
 * they check before playing.
 */
using UnityEngine;
namespace Obmelia
{
    public abstract class SoundPlayerBase : MonoBehaviour, ISoundPlayer
    {
        public bool _playable = true;
        public bool Playable { get => _playable; set => _playable = value; }
    }
}
