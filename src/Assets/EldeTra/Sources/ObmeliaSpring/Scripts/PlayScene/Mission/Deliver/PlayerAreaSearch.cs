using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The area search panel: the places of the shrine hill the player is sent to look at, each with its mark
    public class PlayerAreaSearch
    {
        public static PlayerAreaSearch instance => GameSystem.Instance.AreaSearch;

        public readonly SearchArea chamber = new("Chamber"), garden = new("Garden"), cityCenter = new("CityCenter");

        public bool IsShown { get; private set; }

        public UniTask Show()
        {
            IsShown = true;
            return UniTask.CompletedTask;
        }

        public UniTask Hide()
        {
            IsShown = false;
            chamber.HideMark();
            garden.HideMark();
            cityCenter.HideMark();
            return UniTask.CompletedTask;
        }
    }
}
