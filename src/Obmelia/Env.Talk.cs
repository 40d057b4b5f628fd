using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia
{
    // The talk events' short names: the heroine's favour, the player's vitality, the title logo, the dialogue root and the cut
    public static partial class Env
    {
        public static partial class Game
        {
            public static class Character
            {
                // the talk's answer raises the heroine's favour (up to her limit)
                public static UniTask SetFavor(CharacterID characterID, int amount)
                {
                    // The amount is added through IncreaseFavor, not set.
                    CharacterManager.Instance.IncreaseFavor(characterID, amount);
                    return UniTask.CompletedTask;
                }

                // the talk's answer gives or takes the player's vitality
                public static UniTask AddVitarity(CharacterID characterID, int amount)
                {
                    // Zero changes nothing; a negative amount is spent as a positive cost, e.g. -3
                    // uses 3 vitality.
                    if (amount > 0) CostManager.Instance.GainCost(CostID.Vitality, amount);
                    else if (amount < 0) CostManager.Instance.UseCost(CostID.Vitality, -amount);
                    return UniTask.CompletedTask;
                }
            }

            public static partial class Bgm
            {
                // a forced fade fades the track in; else it starts at full volume
                public static void Play(AudioClip clip, bool forceFade)
                {
                    // Only the fading path records the BgmID; the instant path plays the clip
                    // without recording it. Both ignore a null clip.
                    if (forceFade) Play(clip);
                    else if (clip != null) BGMManager.Instance.Play(clip, 0f);
                }
            }

            public static partial class Cut
            {
                public static class CutInitialPlayground
                {
                    // the playground slides back to where it is set up
                    public static void InitialPlayground(float seconds)
                    {
                        var container = View.Playground.PlaygroundContainer.Instance;
                        var from = container.Position;
                        // Runs on unscaled time, so it moves even when the game speed is 0. The
                        // start point is fixed at the call and later moves do not change it.
                        DOVirtual.Float(0f, 1f, seconds, t => container.Move(Vector3.Lerp(from, Vertex.Scroll.SetUp, t))).SetUpdate(true);
                    }
                }
            }

            public static partial class View
            {
                // The play scene's title logo, slid down and faded out when a talk opens
                public static class Title
                {
                    static GameObject _logo;
                    /// <summary>
                    /// Created with a CanvasGroup, so TitleLogoRootCanvasGroup always finds one; it
                    /// is recreated if destroyed.
                    /// </summary>
                    static GameObject Logo => _logo != null ? _logo : _logo = new GameObject("TitleLogo", typeof(CanvasGroup));
                    public static Transform TitleLogoDownAnim => Logo.transform;
                    public static CanvasGroup TitleLogoRootCanvasGroup => Logo.GetComponent<CanvasGroup>();
                }

                public static class Dialogue
                {
                    // The talk dialogue's view: its panel, the line text, the answer buttons and the picture that takes clicks
                    public class DialogueRoot : MonoBehaviour
                    {
                        public static DialogueRoot Instance;
                        [SerializeField] public GameObject _panel;
                        [SerializeField] public UnityEngine.UI.Text _text;
                        [SerializeField] public Button[] _answers;
                        [SerializeField] public Image _rawImage;
                        /// <summary>
                        /// The last DialogueRoot to wake becomes Instance, and it is not cleared on
                        /// destroy.
                        /// </summary>
                        void Awake() => Instance = this;
                    }
                }

                public static partial class PlayScene
                {
                    public class AllFadeBlack : Panel<AllFadeBlack>
                    {
                        public void Open() => IsShown = true;
                    }
                }
            }
        }

        public static partial class Save
        {
            public static partial class EventSave
            {
                /// <summary>
                /// Does nothing without an EventManager instance.
                /// </summary>
                public static void CompleteTalkEvent(EventID eventID) => EventManager.Instance?.SetEventState(eventID, EventState.Complete);
            }
        }
    }
}
