/*
 * Tints the map background images by time of day. RefreshTimely reads the current time ID from
 * TimeManager and applies that ID's color from _bgGradientColors to every image in _bgGradients.
 * MapUI calls it on Init and on each open, and MapUIManager forwards timely refreshes to its
 * MapUI. A close request on the map goes to MoveUIManager's last opened stack rather than closing
 * the map directly.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class MapUI : ClosableUI, IInitializable, ITimelyRefresh
    {
        [SerializeField]
        public System.Collections.Generic.List<Image> _bgGradients;
        [SerializeField]
        public SerializedDictionary<TimeID, Color> _bgGradientColors;

        #region Init
        public void Init()
        {
            RefreshTimely();
        } 
        #endregion

        #region Open / Close
        public override UniTask OpenUI()
        {
            RefreshTimely();

            return base.OpenUI();
        }

        public override void OnCloseRequest()
        {
            if (!MoveUIManager.Exists)
            {
                return;
            }

            MoveUIManager.Instance.CloseUILastOpenStack();
        } 
        #endregion

        #region Methods
        public void RefreshTimely()
        {
            var timeID = TimeManager.Instance.Time.ID;

            foreach (var bgGradient in _bgGradients)
            {
                bgGradient.color = _bgGradientColors[timeID];
            }
        } 
        #endregion
    }

    public partial class MapUIManager : OdinSingleton<MapUIManager>, ITimelyRefresh
    {
        [SerializeField]
        public MapUI _mapUI;

        public void Init()
        {
            _mapUI.Init();
        }

        public void ShowMapUI()
        {
            _mapUI.gameObject.SetActive(true);
            // The object is activated first so OpenUI runs on an active object; the returned task
            // is not awaited.
            _mapUI.OpenUI().Forget();
        }

        public void HideMapUI()
        {
            _mapUI.CloseUI().Forget();
            // Deactivated right after CloseUI starts, without waiting for it to finish.
            _mapUI.gameObject.SetActive(false);
        }

        public void RefreshTimely()
        {
            _mapUI.RefreshTimely();
        }
    }
}
