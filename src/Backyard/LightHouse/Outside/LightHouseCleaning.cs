/*
 * LightHouseCleaning runs the lighthouse cleaning mini-game, in which each swarm click spends
 * action points and advances a shared clean counter kept in the story system's cleaning DTO. Init
 * stores the lighthouse and sets the target count. Clean animates one swarm to its clean point
 * and, on the final clean, reveals the completion objects and queues a cutscene. ApplyPlayData
 * uses CleanCompleted to show either the swarms or the completion objects when saved state is
 * applied. Earlier cleans are broadcast through the static OnDoCleaning observable.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Outside
{
    public partial class LightHouseCleaning : MonoBehaviour, IInitializable<LightHouse>, IPlayDataApply
    {
        #region Default

        [SerializeField] public LightHouseSwarm[] _swarms;
        [SerializeField] public AudioClip _sprayAudioClip;
        
        [Space]
        [SerializeField] public GameObject[] _cleanCompleteShowObjects;
        
        public const int NeedAP = 1;
        
        /// <summary>
        /// This is static, so every instance and subscriber shares one notification channel.
        /// </summary>
        public static Observable _onDoCleaning = new();
        public static IObservable OnDoCleaning => _onDoCleaning;
        
        /// <summary>
        /// Each access asks StorySystem for the DTO, so the clean count and dialogue always come
        /// from the story system, not from a field on this component.
        /// </summary>
        public LighthouseCleaningDTO Data => StorySystem.GetLightHouseCleaningDTO();
        
        public List<DialogueData> NightDialogue => Data.NightDialogue;
        public List<DialogueData> NoSprayDialogue => Data.NoSprayDialogue;
        
        /// <summary>
        /// This is static and stays 0 until Init sets it to 5. Before then CleanCompleted reports
        /// true for any count of 0 or more.
        /// </summary>
        public static int MaxCleanCount { get; set; }
        
        #endregion
        
        
        #region Implementation

        public LightHouse _lightHouse;
        
        public void Init(LightHouse lighthouse)
        {
            _lightHouse = lighthouse;

            MaxCleanCount = 5;
        }
        public void ApplyPlayData()
        {
            // The swarms and the completion objects are toggled in opposite directions, so after
            // this exactly one of the two groups is visible.
            var isCleaned = CleanCompleted();
            foreach (var swarmGameObject in _swarms)
                swarmGameObject.gameObject.SetActive(!isCleaned);
            foreach (var showObject in _cleanCompleteShowObjects)
                showObject.SetActive(isCleaned);
        }

        public async UniTask<bool> Clean(int swardID)
        {
            // When AP is short the method returns false before pausing ADV or touching any swarm.
            if (_lightHouse.CircleData.AP < NeedAP) return false;
            
            ADVManager.Instance.Pause = true;
            
            // Only the swarm whose index equals swardID is handled. If no index matches, nothing
            // moves and no AP is spent, yet true is still returned.
            for (int index = 0; index < _swarms.Length; index++)
            {
                GameObject swarm = _swarms[index].gameObject;

                if (index != swardID) continue;
                
                swarm.transform.position = UnityEngine.Input.mousePosition;
                swarm.SetActive(true);

                // The check uses the count before it is incremented. With MaxCleanCount 5 and
                // LastCleanCount 4, 4 + 1 == 5, so this click is the last one.
                bool isLastSwarmClear = Data.LastCleanCount + 1 == MaxCleanCount;
                var trigger = new EventTrigger(EventTrigger.TriggerType.OnCleanComplete, eventAction: (_) =>
                {
                    if (!isLastSwarmClear) _onDoCleaning.Notify();
                    else BlurAndNotification.ShowMessageAsync("[집안 치우기 완료]", 2f).Forget();
                });
                // The completion cutscene is queued only for the last clean. Its trigger then
                // shows the two-second completion message instead of notifying.
                if (isLastSwarmClear) StorySystem.ShouldPlayCutscene(trigger, "LithHouseCleaningComplete");
                
                AudioManager.Instance.PlaySFX(_sprayAudioClip);
                
                // The count rises before the two-second move is awaited, so code that reads it
                // during the animation already sees the new value.
                ++Data.LastCleanCount;
                await swarm.transform.DOMove(Data.CleanPointTranCache[_swarms[index]._id].position, 2f).ToUniTask();
                
                // AP is deducted only after the move finishes, so the earlier AP check does not
                // reserve it.
                _lightHouse.CircleData.AP -= NeedAP;

                // Non-final cleans hide the swarm again and notify. The final clean keeps it
                // visible but stops further clicks, clears the leftover objects and shows the
                // completion objects.
                if (!isLastSwarmClear) { swarm.SetActive(false); _onDoCleaning.Notify(); }
                else
                {
                    _swarms[index]._interactable = false;
                    
                    Data.ClearLeftObjects.Invoke();
                    
                    foreach (var showObject in _cleanCompleteShowObjects)
                        showObject.SetActive(true);
                }

                break;
            }

            return true;
        }

        /// <summary>
        /// Uses &gt;= so that counts past the maximum still read as completed.
        /// </summary>
        public bool CleanCompleted() => Data.LastCleanCount >= MaxCleanCount;

        #endregion
    }
}
