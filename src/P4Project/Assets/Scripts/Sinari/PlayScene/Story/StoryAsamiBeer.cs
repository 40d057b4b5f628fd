/*
 * Plays a story event that can be set once AsamiHeart3 reaches 30 and global flag 13 is on.
 * Activate shows the event character on TargetSpot[1] and resets the scene objects. Play waits for
 * the base run to end and for the Asami behaviour value to reach 6, then seats the player and arms
 * a one-time click handler on TargetSpot[3]. It then plays an additive restaurant transition and
 * waits seven seconds. Next it swaps in a cloned model on the real chair and waits for a fade-in
 * before the ending animation. The nested PlayScope holds the owner, the gallery flag and these
 * steps, and _sequence holds first the wait sequence and then the fade-in.
 */
using System;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.UI.String;
using Sinari.Audio;
using Sinari.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using SH.UI;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// あさみとビールを飲む
    /// </summary>
    public class StoryAsamiBeer : MonoBehaviourEventBase, IHeroineEvent
    {
        /// <summary>
        /// Parent that _beerAsami is moved under during Play, at unit scale and zero local
        /// position.
        /// </summary>
        [SerializeField]
        public Transform _beerAsamiParent;

        [SerializeField]
        public GameObject _beerAsami;

        /// <summary>
        /// Chair the clone is attached to; double its local scale becomes the clone's scale.
        /// </summary>
        [SerializeField]
        public GameObject _realChair;
        
        /// <summary>
        /// Shown only after the restaurant wait; SetupObjects hides it on activation.
        /// </summary>
        [Space]
        [SerializeField]
        public GameObject _eventKitchen;

        [SerializeField]
        public GameObject _playerStand;
        
        /// <summary>
        /// Turned on by OnSit and turned off again just before the ending plays.
        /// </summary>
        [SerializeField]
        public GameObject _playerSit;

        [SerializeField]
        public GameObject _asami;

        /// <summary>
        /// Hidden while the event is active and shown again on Deactivate.
        /// </summary>
        [SerializeField]
        public GameObject _chair;
        
        [Space]
        [SerializeField]
        public AudioClip _doorAudioClip;

        /// <summary>
        /// Assigned to Track2 at the start of Play, then replaced by _pellaBGM before the ending.
        /// </summary>
        [SerializeField]
        public AudioClip _aloneBGM;

        [SerializeField]
        public AudioClip _pellaBGM;
        
        public override string GalleryName => StringHelper.GetReplacedEliaString("あさみ", "５", "ビール");

        /// <summary>
        /// Requires AsamiHeart3 of at least NeedFavor (30) together with global flag 13.
        /// </summary>
        public override bool CanSet => BasicData.PlayerDataActive.AsamiHeart3.Value >= NeedFavor
                                       && BasicData.PlayerDataActive.OwnGlobal.GetFlags(13);

        public CharacterID HeroineID => CharacterID.Asami;

        public EventID PrevEvent => EventID.Asami1000;

        public Sequence _sequence;

        public const CharacterID EventCharacter = CharacterID.Asami;

        public const SpotID EventSpot = SpotID.Home;

        public Vector2 AsamiSpotPosition = new Vector2(-1.2f, -16.15f);

        public Vector2 EntranceSpotPosition = new Vector2(38f, 13f);

        public const int EventSector = 4;

        public const int NeedFavor = 30;

        /// <summary>
        /// Clone created by PlaceBeerAsami; ResetObjects destroys it and clears the field.
        /// </summary>
        public GameObject _beerAsamiInstance;
        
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
            
            // The character is shown and positioned on TargetSpot[1] before the scene objects are
            // reset, and _chair is hidden last.
            EventCharacter character = _character.GetChild(0).GetComponent<EventCharacter>();
            
            character.gameObject.SetActive(true);
            
            character.MetaData.Area = BasicData.SpotToAreaLoad(this.TargetSpot[1].Location.Spot);
            character.MetaData.Sector = this.TargetSpot[1].Location.Sector;
            character.PositionReset(this.TargetSpot[1], false, false, -1);
            
            this.SetupObjects();

            this._chair.SetActive(false);

            return true;
        }

        public override bool Deactivate()
        {
            if (!base.Deactivate())
            {
                return false;
            }
            
            // Reverses Activate: the chair is shown again, and any live sequence and clone are
            // removed.
            this._chair.SetActive(true);
            this.ResetObjects();
            
            return true;
        }

        #endregion
        
        public override async UniTask Play(bool isGallery)
        {
            this._soundPlay._group.Track2 = this._aloneBGM;
            
            // Reference taken before the base play; slot 6 is written only after the ending
            // returns.
            string[] array = BasicData.PlayerDataActive.VolatileParam;
            
            PlayScope playScope = new PlayScope
            {
                Owner = this,
                isGallery = isGallery
            };
            
            await base.Play(isGallery);
            
            // Returns once mbb_ is false or mba_'s token is cancelled.
            await playScope.WaitWhileRunningAsync();
            
            // Only a zero favour value is raised to 1; any other value stays as it is.
            if (BasicData.PlayerDataActive.AsamiHeart3.Value == 0)
            {
                BasicData.PlayerDataActive.AsamiHeart3.Value = 1;
            }

            CharacterManager characterManager = Map.transform.GetChild(0).GetComponent<CharacterManager>();
            int num = 0;
            
            // num only grows on a pass where AsamiBehavior is 6, and such a pass does not wait a
            // frame. Until then the loop waits frame by frame. Example: if the behaviour reads 6
            // on frame N, num goes from 0 to 5 within frame N.
            while (num < 5)
            {
                if (characterManager.AsamiManager.AsamiBehavior != 6)
                {
                    await UniTask.NextFrame();
                }
                else
                {
                    num++;
                }
            }
            
            EventCharacter character = _character.GetChild(0).GetComponent<EventCharacter>();
            
            // Seats the player at once by calling the click handler directly with no event data.
            this.OnSit(null);
            this.AnalyzePlayerSpot(this.TargetSpot[1], PlayerSpot);
            
            character.StatusIcon.Set(CharacterID.Player, SinariEnums.IconType.Wait);
            character.StatusIcon.Set(CharacterID.Player, SinariEnums.IconType.Talk);
            
            // Kills any running sequence and destroys a leftover clone before later steps create
            // new ones.
            this.ResetObjects();
            
            // 待ち
            playScope.RegisterPlayerSpotClick();

            // The door clip is played here and cleared from SE1 once the restaurant transition has
            // finished.
            this._soundPlay._group.SE1 = this._doorAudioClip;
            this._soundPlay._group.PlaySE();

            // From here the character metadata follows TargetSpot[2].
            character.MetaData.Area = BasicData.SpotToAreaLoad(this.TargetSpot[2].Location.Spot);
            character.MetaData.Sector = this.TargetSpot[2].Location.Sector;
            
            this._beerAsami.transform.SetParent(this._beerAsamiParent);
            this._beerAsami.transform.localScale = Vector3.one;
            this._beerAsami.transform.localPosition = Vector3.zero;
            
            // Exceptions from the player-spot analysis are logged as a warning instead of stopping
            // Play.
            playScope.AnalyzePlayerSpotSafely();

            await playScope.PlayRestaurantTransitionAsync();

            this._soundPlay._group.StopVoice();
            this._soundPlay._group.SE1 = null;
            
            // The seven-second wait is stored in _sequence so that ResetObjects or Deactivate can
            // kill it.
            this._sequence = playScope.CreateWaitSequence();
            await this._sequence.AwaitForComplete();
            
            UnityEngine.Object.Destroy(this._beerAsami.gameObject);
            
            this._eventKitchen.gameObject.SetActive(true);
            
            this._IdlingAfterMove(this.TargetSpot[4]);
            
            playScope.PlaceBeerAsami();

            // Replaces _sequence with the fade-in sequence, so the next await waits for the fade
            // rather than for the finished wait sequence.
            playScope.StartFadeIn();
            this._soundPlay.Overwrite();
            
            await this._sequence.AwaitForComplete();
            
            this._playerSit.SetActive(false);
            
            this._soundPlay._group.Track2 = this._pellaBGM;
            
            this._asami.SetActive(true);
            
            await playScope.PlayEndingAsync();
            // Also reached on the gallery path, where the ending only calls Complete.
            array[6] = 4.ToString();
        }
        
        /// <summary>
        /// When the base completion reports true, the fade is forced closed before the result is
        /// passed on; a false result leaves the fade as it is.
        /// </summary>
        public override UniTask<bool> Complete()
        {
            return base.Complete().ContinueWith(result =>
            {
                if (result)
                {
                    Sinari.Transition.Fade.Instance.ForceClose();
                }

                return result;
            });
        }

        public void SetupObjects()
        {
            this._eventKitchen.SetActive(false);
            this._playerStand.SetActive(true);
            this._playerSit.SetActive(false);
            this._asami.SetActive(false);
        }

        /// <summary>
        /// Works when nothing is running, because both steps check for null first.
        /// </summary>
        public void ResetObjects()
        {
            this._sequence?.Kill();
            this._sequence = null;

            if (this._beerAsamiInstance != null)
            {
                UnityEngine.Object.Destroy(this._beerAsamiInstance);
                this._beerAsamiInstance = null;
            }
        }

        /// <summary>
        /// Shaped like an event-system callback, but eventData is not read; Play passes null.
        /// </summary>
        public void OnSit(BaseEventData eventData)
        {
            this._playerSit.SetActive(true);
        }
        
        /// <summary>
        /// Holds the per-play state (owner and gallery flag) and the awaited steps of Play.
        /// </summary>
        public sealed class PlayScope
        {
            public bool isGallery;
            
            public StoryAsamiBeer Owner;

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

            /// <summary>
            /// Shows the warning dialog, subscribes a handler on TargetSpot[3] and returns at once,
            /// so Play does not wait for the click.
            /// </summary>
            public void RegisterPlayerSpotClick()
            {
                MiscellaneousCanvas.Instance.CreateWarningDialog(true);

                IHighlightable highlightable = default;

                void ActionPrimitive()
                {
                    this.Owner.AnalyzePlayerSpot(this.Owner.TargetSpot[3], this.Owner.PlayerSpot);
                    this.AnalyzePlayerSpotSafely();
                }
                
                // Runs on the first click only. It removes the highlight, unsubscribes itself and
                // shows a dialog whose text key depends on the warning answer. After that dialog,
                // it analyses TargetSpot[3] as the player spot whatever the answer was.
                void Action(int sectorID)
                {
                    // The highlight component is fetched on the first call and then kept in the
                    // captured local.
                    highlightable ??= this.Owner.TargetSpot[3].gameObject.GetComponent<IHighlightable>();
                    highlightable.Highlight(false);

                    this.Owner.TargetSpot[3].onPointerClickPlayerSpot -= Action;
                    
                    MiscellaneousCanvas.Instance.Dialog.Create(
                            SinariEnums.CharacterID.Player,
                            MiscellaneousCanvas.Instance.WarningDialog.IsDecideYes
                                    ? "0260"
                                    : "0259")
                        .CastUniTask()
                        .ContinueWith(() =>
                        {
                            if (!MiscellaneousCanvas.Instance.WarningDialog.IsDecideYes)
                            {
                                ActionPrimitive();
                                return;
                            }

                            ActionPrimitive();
                        });
                }

                this.Owner.TargetSpot[3].onPointerClickPlayerSpot += Action;
            }

            /// <summary>
            /// Any exception from the analysis is caught and logged as a warning.
            /// </summary>
            public void AnalyzePlayerSpotSafely()
            {
                // 基本的にここは、アクシデント対策・・・。
                try
                {
                    this.Owner.AnalyzePlayerSpot();
                }
                catch (Exception)
                {
                    Debug.LogWarning("PlayerSpotNotFoundError().");
                }
            }
            
            /// <summary>
            /// Loads the transition scene additively and takes its first root as the UI. The
            /// background and text go from transparent to opaque in 0.1 s, hold for 0.8 s, then
            /// fade out over 0.3 s, about 1.2 s in all after FlagReturner completes. At the end
            /// only that root object is destroyed.
            /// </summary>
            public async UniTask PlayRestaurantTransitionAsync()
            {
                await SceneManager.LoadSceneAsync("2-s1.752_AsamiSwimming01_Restaurant", LoadSceneMode.Additive);
                GameObject ui = SceneManager.GetSceneByName("2-s1.752_AsamiSwimming01_Restaurant").GetRootGameObjects()[0];

                FadeCanvas fadeCanvas = ui.GetComponent<FadeCanvas>();
                fadeCanvas.Output(0f, true);

                TransitionCanvas transitionCanvas = ui.GetComponent<TransitionCanvas>();
                // Both colours start at zero alpha, so background and text stay invisible until
                // the first tween runs.
                transitionCanvas._backGround.color = new Color(0f, 0f, 0f, 0f);
                transitionCanvas._text.color = new Color(1f, 1f, 1f, 0f);
                transitionCanvas._trgText.text = "Restaurant";

                await fadeCanvas.FlagReturner();

                {
                    Sequence sequence = DOTween.Sequence();

                    sequence.Join(transitionCanvas._backGround.DOColor(new Color(0f, 0f, 0f, 1f), 0.1f));
                    sequence.Join(transitionCanvas._text.DOColor(new Color(1f, 1f, 1f, 1f), 0.1f));
                    
                    await sequence.AwaitForComplete();
                }

                await UniTask.Delay(800);
                
                {
                    Sequence sequence = DOTween.Sequence();
                    
                    sequence.Join(transitionCanvas._backGround.DOColor(new Color(1f, 1f, 1f, 0f), 0.3f));
                    sequence.Join(transitionCanvas._text.DOColor(new Color(1f, 1f, 1f, 0f), 0.3f));
                    
                    await sequence.AwaitForComplete();
                }

                fadeCanvas.Output(1f, true);

                GameObject.Destroy(ui.gameObject);
            }

            public Sequence CreateWaitSequence()
            {
                Sequence result = DOTween.Sequence();
                result.AppendInterval(7f);
                return result;
            }

            /// <summary>
            /// Marks TargetSpot[5] as changed and TargetSpot[8] as unchanged, then clones
            /// _beerAsami onto the real chair.
            /// </summary>
            public void PlaceBeerAsami()
            {
                this.Owner.TargetSpot[5].HasChange = true;
                this.Owner.TargetSpot[8].HasChange = false;
                // Play called Destroy on _beerAsami earlier in this same frame, with no await in
                // between. Unity defers Object.Destroy to the end of the frame, so the source is
                // still alive here for Instantiate.
                this.Owner._beerAsamiInstance = GameObject.Instantiate(this.Owner._beerAsami);
                this.Owner._beerAsamiInstance.transform.SetParent(this.Owner._realChair.transform);
                // Example: a chair scale of (1, 1, 1) gives the clone (2, 2, 2).
                this.Owner._beerAsamiInstance.transform.localScale = this.Owner._realChair.transform.localScale * 2f;
                this.Owner._beerAsamiInstance.transform.localPosition = new Vector3(-50f, -145f);
                // Starts the Initial state on the default layer at 75% of its normalised time
                // rather than from the beginning.
                this.Owner._beerAsamiInstance.GetComponent<Animator>().Play("Initial", -1, 0.75f);
            }

            /// <summary>
            /// The component is read from the first root of the scene with that name; First()
            /// throws if the scene has none.
            /// </summary>
            public void StartFadeIn()
            {
                DontDestroyableSceneMisc dontDestroy
                    = SceneManager.GetSceneByName(nameof(DontDestroyableSceneMisc)).GetRootGameObjects().First().GetComponent<DontDestroyableSceneMisc>();
                
                this.Owner._sequence = dontDestroy.FadeInSequence();
            }
            
            /// <summary>
            /// In gallery mode the event is completed straight away and no ending animation plays.
            /// </summary>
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
                    // Loads the ending animation into the player-stand sprite and waits until the
                    // new source is in place before the overlay is hidden.
                    SpriteAnimation componentInChildren = this.Owner._playerStand.GetComponentInChildren<SpriteAnimation>();
                    ((ISpriteAnimationLoader) componentInChildren).LoadSprites("Scene/GC/02.753.mb_AsamiBeer_ani", false);
                    await componentInChildren.AwaitingChangeSource();
                }
                
                this.Owner.Overlay.SetActive(false);

                this.Owner._soundPlay._group.PlaySE();

                {
                    SpriteAnimation componentInChildren = this.Owner._playerStand.GetComponentInChildren<SpriteAnimation>();
                    // Voice playback is stopped once the animation has played through.
                    await componentInChildren.AwaitingPlayComplete();

                    this.Owner._soundPlay._group.StopVoice();
                }

                {
                    SpriteAnimation componentInChildren = this.Owner._playerStand.GetComponentInChildren<SpriteAnimation>();
                    // Restarted with true after it has played through; 100 ms later the event is
                    // completed and the overlay is shown again.
                    componentInChildren.StartAnimation(true);
                }
                
                await UniTask.Delay(100);
                this.Owner.Complete();
                
                this.Owner.Overlay.SetActive(true);
            }
        }
    }

}
