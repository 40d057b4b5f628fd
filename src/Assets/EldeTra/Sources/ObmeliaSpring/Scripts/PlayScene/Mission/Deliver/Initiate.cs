using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // A screen fade to a colour and back, named by what it leads to
    public static class Initiate
    {
        public static string LastFade { get; private set; }
        public static bool IsFading { get; private set; }

        public static void Fade(string name, Color color, float seconds)
        {
            LastFade = name;
            IsFading = true;
            UniTask.Delay(System.TimeSpan.FromSeconds(seconds)).ContinueWith(() => IsFading = false).Forget();
        }
    }
}
