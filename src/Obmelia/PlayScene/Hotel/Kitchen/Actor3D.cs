using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // A 3D character standing in a hotel sector (the kitchen's cook): the actions its two animation layers play
    public class Actor3D : MonoBehaviour
    {
        public RoleAction1 _action1;
        public RoleAction2 _action2;

        /// <summary>
        /// Set1 records the body action and Set2 the face-and-hands action. Each setter only stores
        /// the value.
        /// </summary>
        public void Set1(RoleAction1 action) => _action1 = action;
        public void Set2(RoleAction2 action) => _action2 = action;
    }
}
