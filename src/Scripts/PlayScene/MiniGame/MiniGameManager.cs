/*
 * Keeps a registry of the scene's mini-games keyed by the point each reports, and answers
 * questions about them: whether one is available (user data, with a story-line gate for
 * TonkMinigame), whether it is reserved, its display name, and which spot and sector list it. Init
 * must run first, because CanSet, GetName and SetReserve read the dictionary it builds.
 * Availability changes are written to user data and then announced through an observable.
 * House-work and single mini-game runs are stopped by cancelling their token sources. The file
 * also holds house-work tuning values scaled by ParameterManager, and plain data types for mission
 * summaries and their progress lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.UserData;
using Obmelia.Common;
using Obmelia.PlayScene.Home;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene
{
    public partial class MiniGameManager : OdinSingleton<MiniGameManager>, IInitializable
    {
        //미니게임별 데이터.
        [SerializeField] public Dictionary<MiniGameID, IMiniGame> _miniGames;
        /// <summary>
        /// Reset to None by EndMiniGame before the current run's token is cancelled.
        /// </summary>
        public MiniGameID _playingMiniGame = MiniGameID.None;

        /// <summary> 집안일(미니게임연속수행) 토큰  </summary>
        public CancellationTokenSource _houseWorkCancellationTokenSource;
        /// <summary> 현재 시작한 미니게임 토큰 </summary>
        public CancellationTokenSource _miniGameCancellationTokenSource;


        /// <summary>
        /// Raised by SetAvailable with the changed id and exposed read-only through
        /// OnMiniGameAvailableChange.
        /// </summary>
        public readonly Observable<MiniGameID> _onMiniGameAvailableChange = new();
        public readonly Observable<MiniGameID> _onMiniGameClear = new();
        
        /// <summary> 집안일 미니게임 시작됨? </summary>
        public bool IsStartHouseWork { get; set; }
        /// <summary> 집안일 미니게임을 수행 중임? (미니게임끼리의 공백 시간포함) </summary>
        public bool IsDoingHouseWork { get; set; }
        /// <summary> 집안일(가사)을 진행중임? </summary>
        public bool IsReadingHouseWork { get; set; }
        public readonly List<MiniGameID> HouseWorkMiniGames = new();

        #region 미니게임 설정

        public const float BaseHouseWorkTime = 30f;
        public const int BaseHouseWorkMiniGameCount = 5;
        public const int HouseWorkNeedVitality = 5;
        public const int BaseHotelWorkNeedVitality = 5;
        public const int NeedAP = 1;

        #endregion
        
        /// <summary>
        /// Read-only views, so outside code can subscribe but cannot push values.
        /// </summary>
        public IObservable<MiniGameID> OnMiniGameAvailableChange => _onMiniGameAvailableChange;
        public IObservable<MiniGameID> OnMiniGameClear => _onMiniGameClear;
        
        /// <summary>
        /// A fixed reward, not scaled by any parameter.
        /// </summary>
        public int HouseWorkMiniGameGold =>
            35;

        /// <summary>
        /// The base time is scaled by a multiplier; for example, a multiplier of 1.5 gives 30 * 1.5
        /// = 45.
        /// </summary>
        public float HouseWorkTime => BaseHouseWorkTime * ParameterManager.Instance.HouseWorkMiniGameTimeMul;
        
        /// <summary>
        /// The cast truncates toward zero; for example, a multiplier of 1.3 gives 5 * 1.3 = 6.5,
        /// which becomes 6 mini-games.
        /// </summary>
        public int HouseWorkMiniGameCount => (int)(BaseHouseWorkMiniGameCount * ParameterManager.Instance.HouseWorkMiniGameCountMul);

        public int HotelWorkNeedVitality => BaseHotelWorkNeedVitality;

        public void Init()
        {
            // All three house-work flags start false on every Init.
            IsStartHouseWork = false;
            IsDoingHouseWork = false;
            IsReadingHouseWork = false;
            
            // The registry is rebuilt from scratch, so calling Init again drops earlier entries.
            _miniGames = new Dictionary<MiniGameID, IMiniGame>();
            var miniGameTypes = TypeCache.GetTypesDerivedFrom<IMiniGame>();

            foreach (var miniGameType in miniGameTypes)
            {
                var miniGameTypeObj = GameObjectExtension.FindAnyObjectByType(miniGameType);

                // A null result or an object that is not an IMiniGame is skipped, so types with no
                // instance in the scene are left out.
                if (miniGameTypeObj is not IMiniGame miniGame)
                {
                    continue;
                }

                var gamePoint = miniGame.GetMiniGamePoint();

                // Dictionary.Add throws if two mini-games report the same point.
                _miniGames.Add(gamePoint, miniGame);
            }

            // Each game's Init runs only after every game is registered, so a game can look up
            // others during its own Init.
            foreach (var miniGame in _miniGames.Values)
            {
                miniGame.Init();
            }
        }

        public void ResetSubject()
        {
        }
        
        public void ApplyPlayData()
        {
        }

        /// <summary>
        /// 특정 미니게임이 가능한 상태인지 확인
        /// </summary>
        public bool IsAvailable(MiniGameID miniGameID)
        {
            switch (miniGameID)
            {
                // TonkMinigame is blocked by the story-line check even when its stored flag is
                // true; every other id goes straight to user data.
                case MiniGameID.TonkMinigame when !PlayManager.Instance.CanActivateFromStoryLineOnly():
                    return false;
            }
            
            return DataManager.Instance.UserData.MiniGameDatas[miniGameID].Available;
        }

        /// <summary>
        /// 해당 미니게임이 슬롯을 추가로 만들어 설정할 수 있나?(예약 중인지 확인)
        /// </summary>
        public bool CanSet(MiniGameID miniGameID)
        {
            // An id with no registered mini-game counts as not reserved, so it can be set.
            if (!_miniGames.TryGetValue(miniGameID, out var miniGame) || !miniGame.IsReserve)
            {
                //예약 중이지 않음!.
                return true;
            }
            
            return false;
        }

        public string GetName(MiniGameID miniGameID)
        {
            if (_miniGames.TryGetValue(miniGameID, out var miniGame))
            {
                return miniGame.GetMiniGameName();
            }

            // For example, an unregistered id with value 7 yields "UNAVAILABLE(7)".
            return $"UNAVAILABLE({(int)miniGameID})";
        }

        /// <summary>
        /// 해당 미니게임이 어떤 장소, 섹터에 있는지 알려줌
        /// </summary>
        public (SpotID, int) GetMiniGameSpotAndSector(MiniGameID miniGameID)
        {
            // Returns the first spot and sector, in enumeration order, whose list contains the id.
            foreach (var (spotId, spotData) in DataManager.Instance.SpotDatas)
            {
                foreach (var sectorData in spotData.SectorDatas)
                {
                    if (sectorData.MiniGames.Contains(miniGameID))
                    {
                        return (spotId, sectorData.SectorID);
                    }
                }
            }
            
            // (None, -1) is the not-found result, the same defaults MissionProgressData uses when
            // no spot or sector is given.
            return (SpotID.None, -1);
        }

        #region 유틸 함수들

        /// <summary>
        /// 가정집의 설정 가능한 미니게임 목록을 반환
        /// </summary>
        public List<MiniGameID> CanSetHouseMiniGames()
        {
            var list = new List<MiniGameID>();
            
            //가정집 안일의 미니게임들
            var houseMiniGames = DataManager.Instance.SpotDatas[SpotID.House].SectorDatas
                .Select(x => x.MiniGames)
                .SelectMany(x => x).ToList();
            
            foreach (var miniGameID in houseMiniGames)
            {
                if (!IsAvailable(miniGameID))
                {
                    continue;
                }
                
                list.Add(miniGameID);
            }

            return list;
        }
        
        /// <summary>
        /// 호텔의 설정 가능한 미니게임 목록을 반환
        /// </summary>
        public List<MiniGameID> CanSetHotelMiniGames()
        {
            var list = new List<MiniGameID>();
            
            //호텔의 미니게임들
            var houseMiniGames = DataManager.Instance.SpotDatas[SpotID.HotelParkingLot].SectorDatas
                .Select(x => x.MiniGames)
                .SelectMany(x => x).ToList();

            // Parking-lot ids come before front-desk ids, and each is filtered by IsAvailable.
            houseMiniGames.AddRange(DataManager.Instance.SpotDatas[SpotID.HotelFrontDesk].SectorDatas
                .Select(x => x.MiniGames)
                .SelectMany(x => x).ToList());
            
            foreach (var miniGameID in houseMiniGames)
            {
                if (!IsAvailable(miniGameID))
                {
                    continue;
                }
                
                list.Add(miniGameID);
            }

            return list;
        }

        #endregion

        /// <summary>
        /// 특정 미니게임을 설정가능한 상태로 변경
        /// </summary>
        public void SetAvailable(MiniGameID miniGameID, bool isAvailable)
        {
            DataManager.Instance.UserData.MiniGameDatas[miniGameID].Available = isAvailable;
            
            // The stored flag is updated before subscribers are notified, so an IsAvailable call
            // inside a handler already sees the new value.
            _onMiniGameAvailableChange.OnNext(miniGameID);
        }
        
        
        /// <summary>
        /// 특정 미니게임을 예약상태로 변경
        /// </summary>
        public void SetReserve(MiniGameID miniGameID, bool isReserved)
        {
            // The dictionary indexer throws if the id was never registered by Init.
            _miniGames[miniGameID].IsReserve = isReserved;
        }

        public void StopHouseWork()
        {
            // Does nothing if no house-work token source was created.
            _houseWorkCancellationTokenSource?.Cancel();
            
            // 미니게임 진행중인 시간마큼 남은 시간 차이가 너무 있으니까 진행하는 미니 게임 중단
            EndMiniGame();
        }

        public void EndMiniGame()
        {
            // The id is cleared before Cancel, because Cancel runs registered callbacks
            // synchronously, and those callbacks then see None.
            _playingMiniGame = MiniGameID.None;
            _miniGameCancellationTokenSource?.Cancel();
        }

        public static List<DialogueData> 보상_잠금해제_미션클리어조건(CharacterID characterID)
        {
            // Builds a single dialogue line with the character id's text as the speaker and a
            // localized string as the body.
            return new List<DialogueData>
            {
                new(characterID.ToString(), "팝업_제목이_없는_팝업_운과matqwe.나비".GetLocalization())
            };
        }

        public void 집안일_미션명제기()
        {
            
            // Only missions in the Doing state are kept; their keys are turned to strings, sorted
            // as strings, and then localized.
            var missionIds = DataManager.Instance.UserData.MissionDatas
                .Where(missionDataPair => missionDataPair.Value.State == MissionState.Doing)
                .Select(missionDataPair => missionDataPair.Key.ToStringNonAlpha(false))
                .OrderBy(x => x)
                .Select(LocalizationManager.GetString);

            // With no missions in progress, the joined text is empty and an empty bubble is shown.
            var str = string.Join("\n", missionIds);
            
            CharacterStateComment.Instance.ShowCommentBubble(0, CharacterState.Normal, str, -1);
        }
    }

    public partial class MissionSummaryData
    {
        public string Name;
        public List<MissionProgressData> ProgressDatas;
        public bool IsDone;

        /// <summary>
        /// Stores the given list reference as is.
        /// </summary>
        public MissionSummaryData(string name, List<MissionProgressData> progressDatas, bool isDone)
        {
            Name = name;
            ProgressDatas = progressDatas;
            IsDone = isDone;
        }
    }
    
    /// <summary>
    /// One line of a mission's progress, optionally tied to a spot and sector for display.
    /// </summary>
    public struct MissionProgressData
    {
        public string Text;
        public SpotID SpotID;
        public int SectorID;
        public bool IsDone;
        public int Priority;
        public bool CanDo;
        
        /// <summary>
        /// Without a spot, SpotID is None and SectorID is -1; canDo defaults to true in all three
        /// constructors.
        /// </summary>
        public MissionProgressData(string text, bool isDone, int priority, bool canDo = true)
        {
            Text = text;
            SpotID = SpotID.None;
            SectorID = -1;
            IsDone = isDone;
            Priority = priority;
            CanDo = canDo;
        }
        
        /// <summary>
        /// Sets a spot but no sector, so SectorID stays -1.
        /// </summary>
        public MissionProgressData(string text, SpotID spotID, bool isDone, int priority, bool canDo = true)
        {
            Text = text;
            SpotID = spotID;
            SectorID = -1;
            IsDone = isDone;
            Priority = priority;
            CanDo = canDo;
        }
        
        public MissionProgressData(string text, SpotID spotID, int sectorID, bool isDone, int priority, bool canDo = true)
        {
            Text = text;
            SpotID = spotID;
            SectorID = sectorID;
            IsDone = isDone;
            Priority = priority;
            CanDo = canDo;
        }
    }
}
