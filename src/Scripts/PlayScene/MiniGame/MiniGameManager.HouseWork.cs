/*
 * Runs house work: a random set of waiting chores played one after another against a shared clock.
 * CanStartHouseWork checks the busy state, the candidates and both costs, and StartHouseWork
 * spends vitality and AP, picks the chores, opens the UI with its count-down, then awaits
 * StartMiniGame for each chore and pays gold per clear. Update drains the clock only while
 * IsDoingHouseWork is set and calls StopHouseWork when it reaches zero. IsStartHouseWork and
 * IsReadingHouseWork stay set until the result screen is done.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // House work: a chain of the house's chores played against the clock. It costs vitality and AP up front;
    // each chore cleared pays gold.
    public partial class MiniGameManager
    {
        [SerializeField] public HouseWorkUI _houseWorkUI;
        [SerializeField] public HouseWorkResultUI _houseWorkResultUI;
        [SerializeField] public GameObject _houseWorkGuidePanel;
        [SerializeField] public Text _houseWorkGuideText;

        public float _houseWorkRemainTime;
        public int _houseWorkClearCount;

        public bool CanStartHouseWork(out string reason)
        {
            reason = null;
            // The checks run in order and the first failure wins, e.g. a busy manager is reported
            // even when the costs also fall short.
            if (IsStartHouseWork || IsPlaying) reason = "HOUSEWORK_BUSY";
            else if (HouseWorkCandidates().Count == 0) reason = "HOUSEWORK_NOTHING_TO_DO";
            else if (!CostManager.Instance.CanUseCost(CostID.Vitality, HouseWorkNeedVitality)) reason = "HOUSEWORK_NOT_ENOUGH_VITALITY";
            else if (!CostManager.Instance.CanUseCost(CostID.AP, NeedAP)) reason = "HOUSEWORK_NOT_ENOUGH_AP";
            return reason == null;
        }

        // The house chores that are waiting (dirty) and have a mini-game in the scene
        public List<MiniGameID> HouseWorkCandidates() =>
            CanSetHouseMiniGames().Where(id => _miniGames != null && _miniGames.ContainsKey(id)).Distinct().ToList();

        public void ShowHouseWorkGuide()
        {
            if (_houseWorkGuidePanel == null) return;
            // A null reason means house work can start, and the guide then shows the costs and the
            // gold paid per chore.
            CanStartHouseWork(out var reason);
            _houseWorkGuideText.text = reason != null ? LocalizeManager.LocalizeText(reason)
                : $"{LocalizeManager.LocalizeText("HOUSEWORK_GUIDE")} -{HouseWorkNeedVitality} / -{NeedAP} AP, +{HouseWorkMiniGameGold}G";
            _houseWorkGuidePanel.SetActive(true);
        }

        public async UniTask<int> StartHouseWork()
        {
            // A refused start shows the guide with its reason and returns 0 clears without
            // spending anything.
            if (!CanStartHouseWork(out var reason))
            {
                ShowHouseWorkGuide();
                return 0;
            }
            if (_houseWorkGuidePanel != null) _houseWorkGuidePanel.SetActive(false);
            // Both costs are taken before any chore is played, so this method spends them even
            // when no chore is cleared.
            CostManager.Instance.UseCost(CostID.Vitality, HouseWorkNeedVitality);
            CostManager.Instance.UseCost(CostID.AP, NeedAP);

            IsStartHouseWork = true;
            IsReadingHouseWork = true;
            _houseWorkClearCount = 0;
            _houseWorkRemainTime = HouseWorkTime;
            _houseWorkCancellationTokenSource = new CancellationTokenSource();
            var token = _houseWorkCancellationTokenSource.Token;
            HouseWorkMiniGames.Clear();
            // Orders the candidates by a random key and keeps the first HouseWorkMiniGameCount,
            // e.g. 3 candidates and a count of 5 give 3 chores.
            HouseWorkMiniGames.AddRange(HouseWorkCandidates().OrderBy(_ => Random.value).Take(HouseWorkMiniGameCount));

            HouseGameManager.Instance.Status = HouseGameStatus.Ready;
            _houseWorkUI.gameObject.SetActive(true);
            _houseWorkUI.Init();
            _houseWorkUI.SetTimer(_houseWorkRemainTime);
            await _houseWorkUI.OpenUI();
            await _houseWorkUI.StartCountDown();

            // The clock starts only here, after the count-down, so opening the UI uses no time.
            IsDoingHouseWork = true;
            // Iterating a copy keeps the loop valid even if HouseWorkMiniGames changes during a
            // chore.
            foreach (var miniGameID in HouseWorkMiniGames.ToList())
            {
                // Checked before each chore, so the loop ends at the first chore reached after a
                // cancel or once the time is used up.
                if (token.IsCancellationRequested || _houseWorkRemainTime <= 0f) break;
                if (await StartMiniGame(miniGameID))
                {
                    _houseWorkClearCount++;
                    CostManager.Instance.GainCost(CostID.Gold, HouseWorkMiniGameGold);
                    _houseWorkUI.SetDoneCount(_houseWorkClearCount);
                }
            }

            IsDoingHouseWork = false;
            HouseGameManager.Instance.Status = HouseGameStatus.End;
            await _houseWorkUI.CloseUI();
            _houseWorkUI.gameObject.SetActive(false);
            if (_houseWorkResultUI != null)
            {
                _houseWorkResultUI.Init();
                await _houseWorkResultUI.ShowEnd();
                _houseWorkResultUI.Init();
            }
            // These flags are cleared last, so CanStartHouseWork reports busy until the result
            // screen has closed.
            IsStartHouseWork = false;
            IsReadingHouseWork = false;
            HouseGameManager.Instance.Status = HouseGameStatus.None;
            return _houseWorkClearCount;
        }

        // The house work clock runs while the chores are played
        public void Update()
        {
            if (!IsDoingHouseWork) return;
            _houseWorkRemainTime -= Time.deltaTime;
            _houseWorkUI.SetTimer(_houseWorkRemainTime);
            // The time can fall below zero within one frame, and both this check and the loop
            // treat any value at or under zero as over.
            if (_houseWorkRemainTime <= 0f) StopHouseWork();
        }
    }
}
