using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Intro
{
    // A hotel guest: picked for today or not; once the guest's event is cleared, the idle figure stands in
    public class Guest : MonoBehaviour
    {
        [SerializeField] public GuestInfo _data = new();
        [SerializeField] public Transform _idle;

        public GuestInfo Data => _data;
        public Transform Idle => _idle != null ? _idle : transform;

        [System.Serializable]
        public class GuestInfo
        {
            public EventID GuestID;
            public bool IsTodaySelected;
        }
    }
}
