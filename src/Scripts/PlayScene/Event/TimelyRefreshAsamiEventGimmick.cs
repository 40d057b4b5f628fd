using Obmelia.PlayScene;
using UnityEngine;

namespace Constants.Gimmick
{
    // Put on the Asami room's objects that follow the time of day; counts the refreshes they took
    public class TimelyRefreshAsamiEventGimmick : MonoBehaviour, ITimelyRefresh
    {
        public int RefreshCount;

        public void RefreshTimely() => RefreshCount++;
    }
}
