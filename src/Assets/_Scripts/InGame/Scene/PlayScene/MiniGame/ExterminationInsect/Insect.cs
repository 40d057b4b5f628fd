/*
 * Makes one insect clickable. A pointer press reports it to the stored ExterminationInsect through
 * KillInsect. Pointer enter and exit events are marked as used and do nothing else.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.ExterminationInsect
{
    public class Insect : MonoBehaviour, IInitializable<ExterminationInsect>, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public RectTransform _rectTransform;

        public ExterminationInsect _exterminationInsect;
        
        public RectTransform RectTransform => _rectTransform;

        public void Init(ExterminationInsect cleanTable)
        {
            _exterminationInsect = cleanTable;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            eventData.Use();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            eventData.Use();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _exterminationInsect.KillInsect(this);
        }

        public void OnDisable()
        {
            gameObject.SetActive(false);
        }
    }
}
