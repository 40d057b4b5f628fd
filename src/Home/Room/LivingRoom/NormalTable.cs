/*
 * Picks between the clean and dirty table objects. Show activates the dirty one at Night or
 * Morning and the clean one at other times, and Hide always leaves the clean one active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public partial class NormalTable : MonoBehaviour, IShowable
    {
        public void Show()
        {
            if (TimeUtility.CurrentTime is TimeID.Night or TimeID.Morning)
            {
                _cleanTable.SetActive(false);
                _dirtyTable.SetActive(true);
            }
            else
            {
                _cleanTable.SetActive(true);
                _dirtyTable.SetActive(false);
            }
        }

        public void Hide()
        {
            _cleanTable.SetActive(true);
            _dirtyTable.SetActive(false);
        }
    }
}
