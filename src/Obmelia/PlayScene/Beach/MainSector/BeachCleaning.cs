/*
 * Each Clean call performs one beach-cleaning step: it checks the saved count against the saved
 * maximum, spends action points, and takes the first trash entry allowed at the current cleaning
 * level. It then grants three distinct random items plus one fixed item, increments the count and
 * hides one BeachTrash spot. The counters live in the player's saved cleaning data, and every
 * setter saves immediately. Init must supply the Beach first, because the AP check goes through
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.PlayScene.Common;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachCleaning : MonoBehaviour, IInitializable<Beach>, IPlayDataApply, IDailyRefresh
    {
        [SerializeField]
        public BeachLevelTrash[] _eachLevelTrashes;

        [Space, SerializeField]
        public GameObject[] _cleanCompleteShowObjects;

        public const int NeedAP = 1;

        public Beach _beach;

        /// <summary>
        /// Static, so OnDoCleaning subscribers hear successful cleans from any instance; each
        /// notification carries null.
        /// </summary>
        public static Observable _onDoCleaning = new Observable();

        public static int _pendingCleanCount;

        public static IObservable OnDoCleaning => _onDoCleaning;

        public BeachCleaningDTO Data => PlayerManager.Instance.PlayDataManager.Data.CleaningData;

        public bool TodayCleaned
        {
            get
            {
                return PlayerManager.Instance.PlayDataManager.Data.CleaningData.TodayCleaned;
            }
            set
            {
                PlayerManager.Instance.PlayDataManager.Data.CleaningData.TodayCleaned = value;

                PlayerManager.Instance.PlayDataManager.Save();
            }
        }

        /// <summary>
        /// True once the count reaches the maximum; with a saved maximum of 0 it is true from the
        /// start.
        /// </summary>
        public bool CleanCompleted => CleanCount >= MaxCleanCount;

        public static int MaxCleanCount
        {
            get => PlayerManager.Instance.PlayDataManager.Data.CleaningData.MaxCleaningCount;
            set
            {
                PlayerManager.Instance.PlayDataManager.Data.CleaningData.MaxCleaningCount = value;

                PlayerManager.Instance.PlayDataManager.Save();
            }
        }

        public int CleanCount
        {
            get => PlayerManager.Instance.PlayDataManager.Data.CleaningData.CleaningCount;
            set
            {
                PlayerManager.Instance.PlayDataManager.Data.CleaningData.CleaningCount = value;

                PlayerManager.Instance.PlayDataManager.Save();
            }
        }

        public void Init(Beach beach)
        {
            _beach = beach;
        }

        public void ApplyPlayData()
        {
            CleanCount = Data.CleaningCount;
            TodayCleaned = Data.TodayCleaned;
        }

        public async UniTask<bool> Clean()
        {
            // This is the same test as CleanCompleted. When it holds, the message tween is awaited
            // and the method returns before any AP is spent.
            if (Data.MaxCleaningCount <= CleanCount)
            {
                var tween = PlayerActionViewTextPanel.ShowYellowMessage("더 이상 정리할 쓰레기가 없어요.");
                await tween.PlayTask();
                return false;
            }

            if (await _beach._playerAP.TryUseAPWithPlayerObject(NeedAP) is false)
            {
                return false;
            }

            foreach (var levelTrash in _eachLevelTrashes)
            {
                foreach (var trash in levelTrash._trashes)
                {
                    // Cleaning levels 1, 2 and 3 read index 0, 1 and 2 of this entry's
                    // _clearCounts; any other level yields 0.
                    int clearCountByLevel = PlayerManager.Instance.PlayDataManager.Data.CleaningData.CleaningLevel switch
                    {
                        1 => levelTrash._clearCounts[0],
                        2 => levelTrash._clearCounts[1],
                        3 => levelTrash._clearCounts[2],
                        _ => 0
                    };

                    // Only the first trash that passes CanShow is handled, because this branch
                    // ends by returning true, so each call processes at most one trash.
                    if (trash.CanShow(clearCountByLevel))
                    {
                        trash.Show();

                        HashSet<int> addedTypes = new(3);
                        for (int i = 0; i < 3; i++)
                        {
                            // Integer Random.Range excludes its upper bound, so the roll is 0..99.
                            // Rolls 0..15 (16 values) give type 5, 16..55 (40 values) give type 4,
                            // 56..90 (35 values) give type 3, and 91..99 (9 values) roll again for
                            // 0, 1 or 2.
                            int randomType = Random.Range(0, 100) switch
                            {
                                <= 15 => 5,
                                <= 55 => 4,
                                <= 90 => 3,
                                _ => Random.Range(0, 3)
                            };

                            // A repeated type undoes the increment and rolls again, so exactly
                            // three different types are granted. For example, rolls of types 4, 4,
                            // 5, 3 add ids 104, 105 and 103.
                            if (addedTypes.Add(randomType) is false)
                            {
                                i--;
                                continue;
                            }

                            PlayerManager.Instance.InventoryManager.AddItemById(100 + randomType);
                        }

                        PlayerManager.Instance.InventoryManager.AddItemById(90);
                        // The effect lists the items for id 100 plus the cleaning level and id 90.
                        // It is awaited only after the delay, the count update and the hide, so
                        // those steps run while it plays.
                        var tween =
                            EffectCanvas.GetRewardEffectWholeScreen(new List<Item.IItem>()
                            {
                                PlayerManager.Instance.InventoryManager.GetItemById(100 + PlayerManager.Instance.PlayDataManager.Data.CleaningData.CleaningLevel),
                                PlayerManager.Instance.InventoryManager.GetItemById(90),
                            });
                        await UniTask.Delay(1500);
                        CleanCount += 1;
                        // Sorts all BeachTrash spots by _hideCleanCount from high to low and hides
                        // the one at Depth minus 1, clamped to the last index. With three spots,
                        // Depth 1 hides the highest and Depth 5 hides the lowest.
                        SpotManager.Get<BeachTrash>()
                            .OrderByDescending(x => x._hideCleanCount)
                            .ElementAt(Mathf.Min(trash.Depth - 1,
                                SpotManager.Get<BeachTrash>().Length - 1))
                            .Hide();
                        await tween.Awaiter();
                        if (CleanCompleted)
                        {
                            // Runs only on the clean that reaches the maximum. Entries are
                            // deactivated in order, and the loop stops at the first null, leaving
                            // any entries after it untouched.
                            foreach (var cleanCompleteShowObject in _cleanCompleteShowObjects)
                            {
                                if (cleanCompleteShowObject == null)
                                {
                                    break;
                                }

                                cleanCompleteShowObject.SetActive(false);
                            }
                        }

                        _onDoCleaning.OnNext(null);

                        return true;
                    }
                }
            }

            // Reached when no trash entry passes CanShow at this level; the AP has already been
            // used by this point.
            return false;
        }

        public void RefreshDaily()
        {
        }
    }
}
