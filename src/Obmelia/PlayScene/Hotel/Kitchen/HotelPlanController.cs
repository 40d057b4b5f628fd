using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // The hotel kitchen's chores; joins each object's click to its mini-game after the kitchen has set its own callbacks
    public class HotelPlanController : MonoBehaviour, ISubscriber
    {
        [SerializeField] public RefrigeratorPlanController _refrigeratorPlanController = new();
        [SerializeField] public PanPlanController _panPlanController = new();

        /// <summary>
        /// Each plan adds its Play to its object's click callback with +=. Calling this a second
        /// time would start each mini-game twice per click.
        /// </summary>
        public void SubscribeObserver()
        {
            _refrigeratorPlanController.SubscribeObserver();
            _panPlanController.SubscribeObserver();
        }
    }
}
