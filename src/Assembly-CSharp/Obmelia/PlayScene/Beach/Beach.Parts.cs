using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Beach
{
    public partial class Beach
    {
        public override IReadOnlyDictionary<int, Sector> Sectors => _sectors.ToDictionary(pair => (int)pair.Key, pair => (Sector)pair.Value);

        [SerializeField] public BeachPanel _beachPanel;
        [SerializeField] public PlayerAP _playerAP = new();
    }

    public abstract partial class BeachSector
    {
        public virtual UniTask ApplyLocalizeData() => UniTask.CompletedTask;

        public virtual void ApplyPlayData()
        {
            foreach (var refresh in GetComponentsInChildren<ITimelyRefresh>(true)) refresh.RefreshTimely();
        }
    }

    // The beach's overlay (sector arrows, AP): shown while the player is at the beach.
    public class BeachPanel : MonoBehaviour, ITimelyRefresh
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public float _fadeDuration = 0.25f;

        public void ShowPanel()
        {
            gameObject.SetActive(true);
            if (_canvasGroup != null) _canvasGroup.alpha = 1f;
        }

        public void HidePanel() => gameObject.SetActive(false);

        // Fades the panel out before the player leaves (at once when asked).
        public async UniTask<bool> Exit(bool immediately = false)
        {
            if (_canvasGroup != null)
            {
                if (immediately) _canvasGroup.alpha = 0f;
                else await _canvasGroup.DOFade(0f, _fadeDuration).AsyncWaitForCompletion();
            }
            return true;
        }

        public void RefreshTimely()
        {
            foreach (var refresh in GetComponentsInChildren<ITimelyRefresh>(true))
                if (!ReferenceEquals(refresh, this)) refresh.RefreshTimely();
        }
    }

    // Action points spent by beach work done with the player on the spot.
    [System.Serializable]
    public class PlayerAP
    {
        public async UniTask<bool> TryUseAPWithPlayerObject(int amount)
        {
            await UniTask.CompletedTask;
            var costs = CostManager.Instance;
            return costs != null && costs.CanUseCost(CostID.AP, amount) && costs.UseCost(CostID.AP, amount);
        }
    }

    public static class EtcLocalizationData
    {
        public static string Beach => LocalizeManager.LocalizeText("SPOT_BEACH");
    }

    public static class BeachExtensions
    {
        // Sectors lie along the shore: the distance from the first one is the sector's index.
        public static int ToSectorDistance(this SectorID sectorID) => System.Math.Abs((int)sectorID - (int)SectorID.Main);

        public static void KillAndClear(this Sequence sequence, bool complete = false) => sequence?.Kill(complete);

        // Beach visuals fade in from hidden (alpha 0) to shown (alpha 1).
        public static void Hide(this SpriteRenderer renderer) => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 0f);
        public static void Show(this SpriteRenderer renderer) => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 1f);
        public static void Hide(this GameObject gameObject) => gameObject.SetActive(false);
    }
}
