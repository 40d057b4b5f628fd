/*
 * Plays the non-gallery step of the insect-spray completion event: it sets the current chapter's
 * state to EPg.Plain, finds the character by name, starts moving it toward a fixed point through
 * ReflectionMovePosition and waits until its position equals that point. The lifecycle overrides
 * report success without doing work, and the gallery branch does nothing.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class CompleteInsectSprayGet : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventBeach;
        [SerializeField, Space] public GameObject[] _timelyRefreshes;

        public readonly Vector3 PlayerSpotPosition = new Vector3(15.5f, -2.5f, 0);

        public override bool CanSet
        {
            get
            {
                return true;
            }
        }

        public override void Init(EventID eventID)
        {
        }

        public override bool Activate()
        {
            return true;
        }

        public override bool Deactivate()
        {
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            if (isGallery)
            {

            }
            else
            {

                ECB currentChapter = ECB.kwj.eul[ECA.Current.chapter];
                // Set before the character lookup, so the state changes even when no character is
                // found.
                currentChapter.kvu.state.Value = EPg.Plain;

                GameObject kycharacter = GameObject.Find("Character(Locali21)");
                if (kycharacter != null)
                {
                    ReflectionMovePosition(kycharacter, new Vector3(16.5f, -2.5f, 0));
                    // Checked once per frame; Vector3 equality allows only a tiny tolerance, so
                    // the wait ends once the character reaches the target and otherwise keeps
                    // going, with no cancellation token.
                    await UniTask.WaitUntil(()=>{
                        if(kycharacter.transform.position == new Vector3(16.5f, -2.5f, 0))
                        {
                            return true;
                        }
                        return false;
                    }); 
                }
            }
        }

        public async UniTask WaitFrameAsync()
        {
            await UniTask.NextFrame();
        }

        public async UniTask WaitSecondAsync()
        {
            await UniTask.WaitForSeconds(1);
        }

        public static async UniTask EndAsync()
        {
        }
    }
}
