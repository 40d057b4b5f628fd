/*
 * A spot object for the sunscreen mission whose bubble and highlight follow the mission's state:
 * it becomes interactable only when the mission is ready and not yet complete, rechecked on Show
 * and each timely tick. A click walks the player over, waits for the interact state, then clears
 * the sunscreen mission.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachMister : SpotObject, IInitializable, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject _bubble;

        public bool _interactable;

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                // The bubble is tied to the flag, so every change of interactability also shows or
                // hides it.
                _interactable = value;
                _bubble.SetActive(value);
            }
        }
        
        public MissionDTO MissionData => DataManager.Instance.Obj.BeachMission.Get(DataID);
        
        
        public void Init()
        {
            // Starts non-interactable, with the bubble off, until Show or a tick recalculates.
            Interactable = false;
        }
        
        public override void Show()
        {
            base.Show();
            RefreshTimely();
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!_interactable)
                return;
            
            _animator.SetBool("Highlighted", true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            // Clears the highlight regardless of the flag, so a highlight set before
            // interactability dropped still turns off.
            _animator.SetBool("Highlighted", false);
        }
        
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable)
                return;
            
            // Not awaited; the wait below polls every frame until the player reaches the Interact
            // state, and never resumes if it doesn't.
            GameManager.Instance.Play.Camera.Main.MoveAndInteract(GameManager.Instance.Play.Player, transform);
            await UniTask.WaitUntil(() => GameManager.Instance.Play.Player.State == CharacterState.Interact);
            
            GameManager.Instance.Play.MissionTransitioner.BeachMission.ClearSunscreen(DataID);
        }
        
        public void RefreshTimely()
        {
            // Ready but not complete: once the mission is completed the bubble goes away on the
            // next refresh.
            Interactable = DataManager.Instance.Obj.BeachMission.IsReady(DataID) &&
                !DataManager.Instance.Obj.BeachMission.IsComplete(DataID);
        }
    }
}
