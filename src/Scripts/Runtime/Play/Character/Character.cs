using UnityEngine;

namespace Obmelia.PlayScene
{
    // A heroine in the play scene: her profile here; her bodies, patterns and place in Character.Body.cs
    // (kept apart so that the save data, which names this type, does not depend on the scene parts)
    public partial class Character : MonoBehaviour
    {
        [SerializeField] public CharacterID CharacterID;
        [SerializeField] public Canvas Canvas;
        [SerializeField] public GameObject PointImage;
        [SerializeField] public SpriteRenderer sr;
        [SerializeField] public int Age;
        [SerializeField] public int Height;
        [SerializeField] public string ThreeSize;
        [SerializeField] public int FavorLimit = 100;
        [SerializeField] public int FavorLimitLow = 30;
        [SerializeField] public int Order;
        [SerializeField] public CharacterPatternID _initCharacterPatternId;

        public CharacterID Id => CharacterID;

        public virtual void Show() => gameObject.SetActive(true);
        public virtual void Hide() => gameObject.SetActive(false);

        public void SetOrder(int order)
        {
            Order = order;
            if (Canvas != null) Canvas.sortingOrder = order;
        }
    }
}
