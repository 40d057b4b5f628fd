using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame
{
    // The frame of the tutorial mini-games (fridges, pool): guide line, hint button, set and end sounds, set-up state
    public abstract partial class MiniGameBase
    {
        [SerializeField] public Text descriptionText;
        [SerializeField] public ProcessButton process;
        [SerializeField] public AudioClip SetAudioClip;
        [SerializeField] public AudioClip EndAudioClip;

        // While Setting, the board is being set up and takes no input
        public readonly SetUpState Animation = new();

        // How many times the board was brought in
        public int ghostAmount;

        // Runs a reaction of the game (the heroine's line) at once
        public void Action(System.Action action) => action?.Invoke();

        public class SetUpState
        {
            public bool Setting;
        }
    }
}
