/*
 * A drop slot in the capsule game that holds a numeric slot ID, which keys the owner's refill
 * record, and the CapsuleID it expects. The owner-binding Init must run before the CapsuleID Init,
 * because the latter looks up the sprite through that owner.
 */
using Obmelia.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillCoffeeCapsule
{
    public class TargetCoffeeCapsule : MonoBehaviour, IInitializable<RefillCoffeeCapsule, int>, IInitializable<CapsuleID>
    {
        [SerializeField]
        public Image _image = default;

        public RefillCoffeeCapsule _refillCoffeeCapsule = default;
        public int _id = default;
        public CapsuleID _capsuleID = default;

        #region Properties

        public int ID
        {
            get => _id;
            set => _id = value;
        }
        public CapsuleID CapsuleID
        {
            get => _capsuleID;
            set => _capsuleID = value;
        }

        #endregion Properties

        public void Init(RefillCoffeeCapsule refillCoffeeCapsule, int id)
        {
            _refillCoffeeCapsule = refillCoffeeCapsule;
            _id = id;
        }

        public void Init(CapsuleID capsuleID)
        {
            _capsuleID = capsuleID;
            // Shows the expected capsule's sprite, or no sprite if the owner has none for that ID.
            _image.sprite = _refillCoffeeCapsule.GetCapsuleSprite(_capsuleID);
        }

        public void SetActiveImage(bool isActive)
        {
            _image.gameObject.SetActive(isActive);
        }
    }
}
