/*
 * Runs a player-room story event that needs AsamiHeart3.GetValue(3) of at least 100 and global
 * flag 13. Play runs the base play, decides the player spot and waits for the run to end. Outside
 * the gallery it then moves the AsamiSecondFloor component under the map's AsamiManager and raises
 * the favour value by one. The nested PlayScope plays the ending animation, the door-closing
 * routine and a door sound. Depending on sleep state and a scan for the PlayerRoom1800 event, it
 * then hands the character to the task-work UI or completes the event. SceneManager here is the
 * mission SceneManager aliased above, not Unity's.
 */
using System;
using System.Threading;
using SceneManager = Obmelia.PlayScene.Mission.SceneManager;
using Cysharp.Threading.Tasks;
using Obmelia.UI.String;
using Sinari.Audio;
using Sinari.UI;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// あさみ好感度100
    /// </summary>
    public class StoryAsamiFavor100 : MonoBehaviourEventBase, IHeroineEvent, ISleepStart, IAutoStartEvent
    {
        /// <summary>
        /// Child 0 is shown and child 1 hidden on setup; the ending swaps them and later hides
        /// child 1 again.
        /// </summary>
        [SerializeField]
        public GameObject _eventPlayerRoom;
        
        [Space]
        [SerializeField]
        public GameObject _eventSecondFloor;

        [Space]
        [SerializeField]
        public AudioClip _doorOpenAudioClip;
        
        public override string GalleryName => StringHelper.GetReplacedEliaString("あさみ", "５", "１００");
        
        public const int NeedFavor = 100;

        /// <summary>
        /// Reads slot 3 of the favour value, while Play increments Value itself.
        /// </summary>
        public override bool CanSet => BasicData.PlayerDataActive.AsamiHeart3.GetValue(3) >= NeedFavor
                                       && BasicData.PlayerDataActive.OwnGlobal.GetFlags(13);

        public CharacterID HeroineID => CharacterID.Asami;

        public EventID PrevEvent => EventID.Asami1000;

        public CharacterID EventCharacter => CharacterID.Asami;
        
        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }
        
        #region Init / Activate / Deactivate Methods

        public override bool Activate()
        {
            if (!base.Activate())
            {
                return false;
            }
            
            this.SetupObjects();
            
            return true;
        }

        public override bool Deactivate()
        {
            if (!base.Deactivate())
            {
                return false;
            }
            
            return true;
        }

        #endregion

        public override async UniTask Play(bool isGallery)
        {
            PlayScope playScope = new PlayScope()
            {
                Owner = this,
                isGallery = isGallery
            };

            await base.Play(isGallery);
            
            // The player spot is decided right after the base play, before waiting for the run to
            // end.
            base.PlayerSpotDecision();
            
            await playScope.WaitWhileRunningAsync();
            
            if (!isGallery)
            {
                // The true argument lets the search find the component even when it is inactive.
                AsamiSecondFloor asamiSecondFloor = this._eventSecondFloor.GetComponentInChildren<AsamiSecondFloor>(true);
                
                asamiSecondFloor.transform.SetParent(Map.transform.GetChild(0).GetComponent<AsamiManager>().transform);
                
                // Favour is raised only outside the gallery, so gallery replays leave it
                // unchanged.
                BasicData.PlayerDataActive.AsamiHeart3.Value++;
            }

            await playScope.PlayEndingAsync();
        }

        public void SetupObjects()
        {
            this._eventPlayerRoom.transform.GetChild(0).gameObject.SetActive(true);
            this._eventPlayerRoom.transform.GetChild(1).gameObject.SetActive(false);
        }

        public sealed class PlayScope
        {
            public bool isGallery;
            
            public StoryAsamiFavor100 Owner;

            /// <summary>
            /// Returns once mbb_ is false or mba_'s token is cancelled.
            /// </summary>
            public async UniTask WaitWhileRunningAsync()
            {
                CancellationToken cancelToken = this.Owner.mba_.Token;
                
                while (this.Owner.mbb_)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        break;
                    }

                    await UniTask.NextFrame(cancelToken);
                }
            }

            public async UniTask PlayEndingAsync()
            {
                if (isGallery)
                {
                    this.Owner.Complete();
                    return;
                }

                EventCharacter character = this.Owner._character.GetChild(0).GetComponent<EventCharacter>();
                character.StatusIcon.Clear(CharacterID.Player, false);
                
                {
                    SpriteAnimation componentInChildren = this.Owner._eventPlayerRoom.GetComponentInChildren<SpriteAnimation>();
                    ((ISpriteAnimationLoader) componentInChildren).LoadSprites("Scene/GC/05.756.3ao_AsamiFavor100_ani", false);
                    await componentInChildren.AwaitingChangeSource();
                }

                // The mode flag is only set when a PlayerRoomModelController instance exists.
                if (PlayerRoomModelController.Instance)
                {
                    PlayerRoomModelController.Instance.StoryAsamiFavor100Mode = true;
                }

                // The door-closing routine on _newObject's AsamiModelRoom runs to completion
                // before the door sound starts.
                await this.Owner._newObject.GetComponent<AsamiModelRoom>().Coroutine_ClosingDoorMain();

                {
                    this.Owner._soundPlay._group.SE1 = this.Owner._doorOpenAudioClip;
                    this.Owner._soundPlay._group.PlaySE();
                    
                    this.Owner._eventPlayerRoom.transform.GetChild(0).gameObject.SetActive(false);
                    this.Owner._eventPlayerRoom.transform.GetChild(1).gameObject.SetActive(true);

                    {
                        SpriteAnimation componentInChildren = this.Owner._eventPlayerRoom.GetComponentInChildren<SpriteAnimation>();
                        componentInChildren.StartAnimation(true);
                    }
                    
                    // 扉の音は終わる
                    while (this.Owner._soundPlay._group.SE1.loadState != AudioDataLoadState.Unloaded)
                    {
                       // This loop runs until SE1's loadState reads Unloaded; the next loop then
                       // waits until it reads anything else.
                       await UniTask.NextFrame();
                    }
                    
                    // 起こすまでの間
                    while (this.Owner._soundPlay._group.SE1.loadState == AudioDataLoadState.Unloaded)
                    {
                        await UniTask.NextFrame();
                    }
                    
                    // Child 1 is hidden, and the sprite animation then found under the room is
                    // restarted.
                    this.Owner._eventPlayerRoom.transform.GetChild(1).gameObject.SetActive(false);
                    {
                        SpriteAnimation componentInChildren = this.Owner._eventPlayerRoom.GetComponentInChildren<SpriteAnimation>();
                        componentInChildren.StartAnimation(true);
                    }
                }

                // When sleeping and no PlayerRoom1800 event is found, Asami is handed to the
                // task-work UI and Complete is not called here. Otherwise SE1 is cleared, the
                // event completes and the overlay is shown again.
                if (SceneManager.Instance.IsSleeping && !CheckSceneExist(SinariEnums.SceneName.main_room.ToString()))
                {
                    character.TaskWorkUIDecision(CharacterID.Asami);
                }
                else
                {
                    this.Owner._soundPlay._group.SE1 = null;
                    this.Owner.Complete();
                
                    this.Owner.Overlay.SetActive(true);
                }

                // Scans each root of the scene holding SceneManager.Instance and takes the first
                // event component in its hierarchy, logging its ID. It returns true at the first
                // PlayerRoom1800, skips roots with no event component, and returns false if none
                // match.
                bool CheckSceneExist(string sceneName)
                {
                    for (int i = 0; i < SceneManager.Instance.gameObject.scene.rootCount; i++)
                    {
                        dynamic root = SceneManager.Instance.gameObject.scene.GetRootGameObjects()[i].GetComponentInChildren<MonoBehaviourEventBase>();
                        if (root == null)
                        {
                            continue;
                        }

                        Debug.Log(((EventID) root.EventID).ToString());
                        if ((int) root.EventID == (int) EventID.PlayerRoom1800)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
        }  
    }

}
