/*
 * A stain whose HP falls as it is mopped, fading its image in step. Init(CleanBasin) links it to
 * the game and rolls a random MaxHP, and Init(int) can replace that value. Init(StainImageID)
 * fetches its sprite through the game, so it must run after Init(CleanBasin). While a towel is
 * dragged, pointer enter and exit put the stain into the game's MoppingStains or take it out.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBasin
{
    public class MirrorStain : MonoBehaviour, IInitializable<CleanBasin>, IInitializable<int>, IInitializable<StainImageID>, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public Image _stainImage;
        [SerializeField] public GameObject _blingObject;

        public CleanBasin _cleanTable;

        public int _HP;
        public int _maxHP;

        public UnityEvent OnCleanComplete;
        public int HP { get => _HP; set => _HP = value; }
        public int MaxHP { get => _maxHP; set => _maxHP = value; }

        public void Init(CleanBasin cleanTable)
        {
            _cleanTable = cleanTable;

            // Random.Range with int arguments excludes the maximum, so MaxHP is between 30 and 49.
            MaxHP = Random.Range(30, 50);
            HP = MaxHP;
        }

        public void Init(int hp)
        {
            MaxHP = hp;
            HP = MaxHP;
        }

        public void Init(StainImageID stainImageID)
        {
            // Needs _cleanTable already set by Init(CleanBasin); otherwise this dereferences null.
            _stainImage.sprite = _cleanTable.GetStainSprite(stainImageID);
        }

        public void Clean(int cleanAmount)
        {
            HP -= cleanAmount;
            // HP is clamped at zero, so CheckClear's "> 0" test sees a cleaned stain as exactly 0.
            HP = Mathf.Max(0, HP);

            // Example: HP 20 of MaxHP 40 gives ratio 0.5, so the stain is drawn half transparent.
            var ratio = Mathf.Clamp01((float)HP / (float)MaxHP);

            _stainImage.color = new(1, 1, 1, ratio);
            // This fires on every Clean call made while HP is already zero, not only on the call
            // that reaches zero.
            if (ratio <= 0.0f)
            {
                OnCleanComplete.Invoke();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hovering without a drag does not make the stain a mop target.
            if (_cleanTable._draggingTowel == null) return;

            _cleanTable.AddMopTarget(this);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_cleanTable._draggingTowel == null) return;
            _cleanTable.RemoveMopTarget(this);
        }

        public void DisableSelf()
        {
            gameObject.SetActive(false);
            // Unsubscribes itself so later OnCleanComplete invocations no longer call it.
            OnCleanComplete.RemoveListener(DisableSelf);
        }
    }
}
