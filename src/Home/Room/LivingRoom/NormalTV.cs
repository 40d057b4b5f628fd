/*
 * Picks between the TV's on and off objects. Show turns it on in Morning, Noon or Afternoon and
 * off otherwise, and Hide always leaves it off.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class NormalTV : MonoBehaviour, IShowable
    {
        [SerializeField] public GameObject _turnedOnTV;
        [SerializeField] public GameObject _turnedOffTV;

        /// <summary>
        /// This reads activeInHierarchy, so it is also false while a parent object is inactive.
        /// </summary>
        public bool IsTurnedOn => _turnedOnTV.activeInHierarchy;

        public void Show()
        {
            if (TimeUtility.CurrentTime is TimeID.Morning or TimeID.Noon or TimeID.Afternoon)
            {
                _turnedOnTV.SetActive(true);
                _turnedOffTV.SetActive(false);
            }
            else
            {
                _turnedOnTV.SetActive(false);
                _turnedOffTV.SetActive(true);
            }
        }

        public void Hide()
        {
            _turnedOnTV.SetActive(false);
            _turnedOffTV.SetActive(true);
        }
    }
}
