/*
 * Whether a spot can be used; HomeMission clears this for the pot after watering.
 */
namespace Obmelia.PlayScene.Home
{
    public class HomeSpotData
    {
        public bool Interactable;
    }
}
