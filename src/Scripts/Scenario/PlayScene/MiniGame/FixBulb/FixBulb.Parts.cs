using System.Linq;
using Obmelia.MasterData;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.FixBulb
{
    // Pick a new bulb, then the socket to screw it in; the game clears when each socket holds the bulb it is made for
    // (TargetBulb.BulbID: its silhouette lights up only for that bulb). A bulb put in a wrong socket is used up.
    public partial class FixBulb
    {
        public void LateUpdate()
        {
            if (Interactable && !_isEnd && _targetBulbs.Values.All(target => SetBulbs.TryGetValue(target.ID, out var bulb) && bulb == target.BulbID))
                ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            SetBulbs.Clear();
            foreach (var target in _targetBulbs.Values)
            {
                target._image.gameObject.SetActive(true);
                target.SetActiveBulbImage(false);
                target.SetActiveBulbSilhouetteImage(false);
            }
            foreach (var pair in _bulbs)
            {
                pair.Value.Init(this, pair.Key);
                pair.Value.gameObject.SetActive(true);
            }
        }
    }
}

namespace Obmelia.MasterData
{
    // The lamp board of the bulb game: its root rect places the spare bulbs
    public class BulbLineController : MonoBehaviour
    {
        public static BulbLineController _instance;
        [SerializeField] public RectTransform _rootRectTransform;

        public static BulbLineController Instance => _instance != null ? _instance : _instance = FindAnyObjectByType<BulbLineController>(FindObjectsInactive.Include);
    }
}
