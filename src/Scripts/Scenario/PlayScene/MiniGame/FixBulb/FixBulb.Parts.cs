using Obmelia.MasterData;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.FixBulb
{
    // Pick a new bulb, then the empty socket to screw it in; every socket lit clears the game
    public partial class FixBulb
    {
        public void LateUpdate()
        {
            if (Interactable && !_isEnd && SetBulbs.Count >= _targetBulbs.Count) ClearMiniGame();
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
