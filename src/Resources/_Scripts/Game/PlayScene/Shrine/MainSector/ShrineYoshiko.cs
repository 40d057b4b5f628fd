/*
 * Drives Yoshiko at the shrine. A two-state animator, Idle by day and Sleep at night, gates clicks
 * and idle animation. A click picks one of three ring dialogues from the inventory. Holding a Srn1
 * ring comes first; with every listed material she starts the ring-making guide; with neither, the
 * scene moves to the blacksmith offering box and the material guide starts. Show sets the state
 * from the clock, RefreshTimely from Data's refresh state.
 */
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.UI;
using Obmelia.UI.Tutorial;
using Newtonsoft.Json;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = System.Random;
using FullscreenBWDialogueController = Obmelia.UI.Tutorial.FullscreenDialogueController;


namespace Obmelia.PlayScene.Shrine.MainSector
{
    public partial class ShrineYoshiko : SpotObject, IInitializable, IAnimationNPC, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject _bubble;
        [SerializeField] public Animator _animator;
        public State _state;
        public bool _interactable;

        public override bool Interactable
        {
            get
            {
                return _interactable;
            }
            
            set
            {
                _interactable = value;
                _bubble.SetActive(value);
            }
        }
        
        public bool EnoughRing => gpm.Inventory.EnoughAmount(Item.ID.Srn1, 1);
        /// <summary>
        /// Each listed material needs a count of at least one.
        /// </summary>
        public bool HaveAllRingMat => gpm.Inventory.EnoughAmount(Item.ID.Mat01, 1) &&
                                      gpm.Inventory.EnoughAmount(Item.ID.Mat02, 1) &&
                                      gpm.Inventory.EnoughAmount(Item.ID.Mat03, 1) &&
                                      gpm.Inventory.EnoughAmount(Item.ID.Mat04, 1) &&
                                      gpm.Inventory.EnoughAmount(Item.ID.Mat05, 1) &&
                                      gpm.Inventory.EnoughAmount(Item.ID.Mat07, 1);

        public List<DialogueData> EnoughRingDialogueDatas
        {
            get
            {
                var dialogueDatas = new List<DialogueData>(DialogueUtil.CreateDatas(NPC.ID.Yoshiko, "Yoshiko_ShrineMain_Ring", "EnoughRing"));
                // Data must be a ShrineYoshikoDTO, or the as-cast gives null and this throws. When
                // ShowRingDialogue is false, lines of the Interface group are removed from the
                // EnoughRing list. Remove drops the first equal entry, so this relies on
                // separately created DialogueData comparing equal.
                if (!(Data as ShrineYoshikoDTO).ShowRingDialogue)
                {
                    var removeDatas = DialogueUtil.CreateDatas(NPC.ID.Yoshiko, "Yoshiko_ShrineMain_Ring", "Interface");
                    foreach (var removeData in removeDatas)
                    {
                        dialogueDatas.Remove(removeData);
                    }
                }
                return dialogueDatas;
            }
        }

        public List<DialogueData> NotEnoughRingMaterialDialogueDatas =>
            DialogueUtil.CreateDatas(NPC.ID.Yoshiko, "Yoshiko_ShrineMain_Ring", "NotEnoughMaterial");
        public List<DialogueData> CanMakeRingDialogueDatas => DialogueUtil.CreateDatas(NPC.ID.Yoshiko, "Yoshiko_ShrineMain_Ring", "CanMake");

        public void Init() {}

        public override void Show()
        {
            SetInteractableColor(Interactable);

            if (TimeUtil.NowIsNight())
            {
                SetState(State.Sleep);
            }
            else
            {
                SetState(State.Idle);
            }

            PlayAnimation();
        }
        
        public void SetState(State state)
        {
            _state = state;
            // The enum name is used as the animator state name, so the controller needs Idle and
            // Sleep states, matching AnimationName.
            _animator.Play(_state.ToString());
        }
        
        // IAnimation
        public bool CanPlayAnimation => enabled && _state == State.Idle && gameObject.activeInHierarchy;
        
        public float PlayAnimation()
        {
            // While sleeping it plays nothing and returns 0, in line with CanPlayAnimation.
            if (_state != State.Idle) return 0;
            
            _animator.Play("Idle");
            return _animator.GetCurrentAnimatorStateInfo(0).length;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            TooltipHelper.Show(Data.SpotID.ToLocalization());
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            TooltipHelper.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            // A sleeping Yoshiko ignores clicks, with no sound.
            if (_state != State.Idle) return;
            
            UISound.Play(UISound.Type.ConfirmDialogueSelect);

            if (EnoughRing)
            {
                // Each branch waits for its dialogue to end before any follow-up step.
                await FullscreenBWDialogueController.Instance.GetDialogue(EnoughRingDialogueDatas);
            }
            else if (HaveAllRingMat)
            {
                await FullscreenBWDialogueController.Instance.GetDialogue(CanMakeRingDialogueDatas);
                
                // Start making ring guide
                gpm.Guide.TryProgress(Guide.ID.ShrineBlacksmith_HowToMakeRing);
            }
            else
            {
                await FullscreenBWDialogueController.Instance.GetDialogue(NotEnoughRingMaterialDialogueDatas);
                // Started without awaiting, so the click handler returns while the move and the
                // guide run.
                _ = GuideShrineBlacksmithOfferingBox();
            }
        }
        
        public void RefreshTimely()
        {
            // Unlike Show, which reads the clock, this follows the refresh state: night means
            // Sleep with no bubble, any other state Idle and interactable.
            if (Data.RefreshState == TimelyRefreshID.Night)
            {
                SetState(State.Sleep);
                Interactable = false;
            }
            else
            {
                SetState(State.Idle);
                Interactable = true;
            }

            PlayAnimation();
        }

        public async UniTask GuideShrineBlacksmithOfferingBox()
        {
            // Tied to this object's lifetime: if it is destroyed mid-move, the await throws
            // OperationCanceledException and the guide never starts.
            await gpm.PlayScene.Spot.MoveToAsync(Define.SpotType.ShrineBlacksmithOfferingBox, cancellationToken: destroyCancellationToken);
            StartShrineBlacksmithMaterialGuide();
        }

        /// <summary>
        /// Static and async void, so it needs no instance and its caller cannot await it.
        /// </summary>
        public static async void StartShrineBlacksmithMaterialGuide()
        {
            await gpm.Guide.StartTimelyGuide(TimelyGuide.ID.ShrineBlacksmithMaterial);
        }

        /// <summary>
        /// Holds the same names as the State values, which SetState plays as animator states.
        /// </summary>
        public class AnimationName
        {
            public const string Idle = nameof(Idle);
            public const string Sleep = nameof(Sleep);
        }
        
        public enum State
        {
            Idle,
            Sleep,
        }
    }
}
