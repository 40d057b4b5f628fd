/*
 * Keeps the scene characters and their per-character records in
 * PlayManager.PlayData.HeroineData.Characters in step. Init adds one record per configured
 * character, and ApplyPlayData later puts the saved pattern, body and spot back onto the scene
 * objects. Each day, CalculateCharacterPattern takes a sector type for each character, cached in
 * _currentCharacterSectorType, and maps it to a pattern type. SetTypedCharacterPattern then picks
 * the least-allocated matching pattern not yet used today, which requires _dailyPatternHistory to
 * hold an entry for that character. Event, date and mission IDs are combined as bit flags, and
 * favor changes are clamped and announced through _onFavorChanged.
 */
using System.Collections.Generic;
using System.Linq;
using CysharpExtension;

using Obmelia.PlayScene.CharacterPattern;
using UnityEngine;
using UnityEngine.Serialization;

namespace Obmelia.PlayScene
{
    public partial class CharacterManager : OdinSingleton<CharacterManager>, IInitializable, IDailyProcess
    {
        /// <summary>
        /// Result of SetCharacterDataAction: Date when the DateStart bit is set, Quest when either
        /// housework mission bit is set, otherwise None.
        /// </summary>
        public enum SetCharacterSpecialAction
        {
            None = 0,
            Date = 1,
            Quest = 2,
        }

        /// <summary>
        /// Sector categories a character can be placed in. GetSpotAndSector and IsSectorCheck
        /// handle only NoShow through SelfRoom and throw for None and for Sleep through Toilet.
        /// </summary>
        public enum SetSectorType
        {
            None = 0,
            NoShow = 1,
            LivingRoom = 2,
            Kitchen = 3,
            SecondFloor = 4,
            SelfRoom = 5,
            Sleep = 6,
            BathRoom = 7,
            Bath = 8,
            Toilet = 9,
        }

        /// <summary>
        /// Common parent of the character objects. Init and HideCharacter deactivate it;
        /// ShowCharacter() reactivates it.
        /// </summary>
        [SerializeField] public Transform _characterParent;
        /// <summary>
        /// Scene characters keyed by ID. Iterating this dictionary drives Init, the daily loops and
        /// pattern selection, so a character missing here gets no record and no pattern.
        /// </summary>
        [SerializeField] public Dictionary<CharacterID, Character> _characters;
        /// <summary>
        /// One pattern table shared by every character, looked up by the pattern ID held in each
        /// play-data record.
        /// </summary>
        [SerializeField, Space] public Dictionary<CharacterPatternID, ICharacterPattern> _characterPatterns;
        /// <summary>
        /// Created in Init, raised by IncreaseFavor with the affected ID, and emptied by
        /// ResetSubject.
        /// </summary>
        public Observable<CharacterID> _onFavorChanged;
        /// <summary>
        /// Five sector types, each paired with a label and a number: 100 for NoShow and 20 for each
        /// of the four rooms. The remaining enum values have no entry.
        /// </summary>
        public readonly Dictionary<SetSectorType, RandomData<SetSectorType>> SetSectorRandomDatas = new()
        {
            {SetSectorType.NoShow, new ("NoShow", 100)},
            {SetSectorType.LivingRoom, new ("LivingRoom", 20)},
            {SetSectorType.Kitchen, new ("Kitchen", 20)},
            {SetSectorType.SecondFloor, new ("SecondFloor", 20)},
            {SetSectorType.SelfRoom, new ("SelfRoom", 20)},
        };
        /// <summary>
        /// Last pattern passed to SetCharacterPattern for each character. Init seeds Takane with
        /// the sleep pattern.
        /// </summary>
        public Dictionary<CharacterID, CharacterPatternID> _currentCharacterPattern;
        /// <summary>
        /// Sector type per character. GetCharacterSectorType fills an entry on first lookup and
        /// returns it unchanged afterwards.
        /// </summary>
        public Dictionary<CharacterID, SetSectorType> _currentCharacterSectorType;
        /// <summary>
        /// Patterns already given to each character today. SetTypedCharacterPattern skips these and
        /// appends its pick.
        /// </summary>
        public Dictionary<CharacterID, List<CharacterPatternID>> _dailyPatternHistory;
        public IObservable<CharacterID> OnFavorChanged => _onFavorChanged;
        
        /// <summary>
        /// SetNickname rejects longer names; exactly 8 characters is accepted.
        /// </summary>
        public const int NickNameLengthLimit = 8;
        public const int BaseMaxDailyGiftCount = 1;
        /// <summary>
        /// Base of 1 plus the gift ability bonus for Hiyori; with a bonus of 2 the cap is 3.
        /// </summary>
        public int MaxDailyGiftCount => BaseMaxDailyGiftCount + AbilityManager.Instance.GiftCountAdditionOf(CharacterID.Hiyori);
        /// <summary>
        /// Couple count minus one, never below 1, plus the talk bonus: with 3 couples and no bonus
        /// the cap is 2; with 0 or 1 couple it is 1.
        /// </summary>
        public int MaxDailyTalkCount => Mathf.Max(CoupleCount() - 1, 1) + AbilityManager.Instance.TalkCountAdditionOf(CharacterID.Hiyori);

        #region Base

        /// <summary>
        /// Inits every pattern, then adds a fresh record per scene character to play data: zero
        /// favor and counters, Libido 500, no flags, and the character's initial pattern and favor
        /// limits. The parent is hidden at the end.
        /// </summary>
        public void Init()
        {
            _characterPatterns.ForEach(characterPattern => characterPattern.Value.Init());
            
            _currentCharacterPattern = new()
            {
                { CharacterID.Takane, CharacterPatternID.Takane_Sleep }
            };
            
            _characters.ForEach(androidData =>
                PlayManager.PlayData.HeroineData.Characters.Add(
                    androidData.Key,
                    new CharacterDTO
                    {
                        CharacterPatternID = androidData.Value._initCharacterPatternId,
                        SectorID = context => !IsCouple(context.Id)? CharacterSectorID.NoShow : CharacterSectorID.SelfRoom,
                        SetPointID = 0,
                        NickName = Name(androidData.Key),
                        DailyNum = 0,
                        TodayGiftCount = 0,
                        TodayTalkCount = 0,
                        Favor = 0,
                        FavorLimit = androidData.Value.FavorLimit,
                        FavorLimitLow = androidData.Value.FavorLimitLow,
                        Libido = 500,
                        EventID = EventID.None,
                        DateID = DateID.None,
                        MissionID = MissionID.None,
                        HeroineSummary = ""
                    }
                )
            );
            // Replaces the subject, so subscriptions made before Init are not carried over.
            _onFavorChanged = new Observable<CharacterID>();
            _characterParent.gameObject.SetActive(false);
        }

        #region Reset
        /// <summary>
        /// Clears subscriptions on every pattern and on the favor subject; the subject object
        /// itself is kept.
        /// </summary>
        public void ResetSubject()
        {
            _characterPatterns.ForEach(a => a.Value.ResetSubject());
            _onFavorChanged.Clear();
        }
        #endregion

        #region Load
        /// <summary>
        /// For each saved record whose ID has a scene character, this pushes the record into the
        /// component. It then activates the saved pattern, applies that pattern's body and places
        /// it at the pattern's spot and sector with the saved set point.
        /// </summary>
        public void ApplyPlayData()
        {
            PlayManager.PlayData.HeroineData.Characters.ForEach(
                playData =>
                {
                    // Saved IDs without a scene character are skipped rather than failing the
                    // load.
                    if (!_characters.TryGetValue(playData.Key, out var character)) return;
                    character.ApplyPlayData(playData.Value);

                    SetCharacterPattern(playData.Key, playData.Value.CharacterPatternID);
                    // Indexing the pattern table throws if the saved pattern ID has no entry.
                    SetCharacterBody(playData.Key, _characterPatterns[playData.Value.CharacterPatternID].CharacterBody);
                    SetCharacterSpot(playData.Key, _characterPatterns[playData.Value.CharacterPatternID].SetSpotID, _characterPatterns[playData.Value.CharacterPatternID].SetSectorID, playData.Value.SetPointID);
                }
            );
        }
        #endregion
        #endregion

        #region UI

        /// <summary>
        /// Text comes from the character component, not from play data; the overload below resolves
        /// the sub-heroine to its owning character first.
        /// </summary>
        public static string Name(CharacterID characterID) => CharacterManager.Instance._characters[characterID].GetText(characterID);
        public static string Name(SubHeroineID subHeroineID) => CharacterManager.Instance._characters[subHeroineID.CharacterID()].GetText(subHeroineID);
        /// <summary>
        /// Reads the player-editable nickname stored in play data, which Init seeds with Name.
        /// </summary>
        public static string NickName(CharacterID characterID) => PlayManager.PlayData.HeroineData.Characters.LookUp(characterID).NickName;

        /// <summary>
        /// Fixed profile values are read from the scene component through the singleton instance.
        /// </summary>
        public int Age(CharacterID characterID) => CharacterManager.Instance._characters[characterID].Age;
        public int Height(CharacterID characterID) => CharacterManager.Instance._characters[characterID].Height;
        public string ThreeSize(CharacterID characterID) => CharacterManager.Instance._characters[characterID].ThreeSize;

        public string Detail(CharacterID characterID) => PlayManager.PlayData.HeroineData.Characters.LookUp(characterID).Detail;

        /// <summary>
        /// Reads play data, which SetTypedCharacterPattern and ResetCharacterPattern write. This
        /// can differ from _currentCharacterPattern, which only SetCharacterPattern updates.
        /// </summary>
        public CharacterPatternID GetCharacterPattern(CharacterID characterID) => PlayManager.PlayData.HeroineData.Characters[characterID].CharacterPatternID;
        #endregion

        #region Etc

        public string GetCharacterHalfBodyName(CharacterID characterID)
        {
            var pattern = PlayManager.PlayData.HeroineData.Characters[characterID].CharacterPatternID;
            return _characterPatterns[pattern].CharacterBody.HalfBodyName;
        }

        /// <summary>
        /// True only when the pattern body's ForceStatus is InMenu or InGame; All and any other
        /// value give false.
        /// </summary>
        public bool CanSetPattern(CharacterPatternID characterPatternID)
        {
            return _characterPatterns[characterPatternID].CharacterBody.ForceStatus switch
            {
                Status.All => false,
                Status.InMenu or Status.InGame => true,
                _ => false
            };
        }

        /// <summary>
        /// Limits come from the play-data record, which Init copied from the component.
        /// </summary>
        public int FavorLimitLow(CharacterID characterID)
        {
            return PlayManager.PlayData.HeroineData.Characters[characterID].FavorLimitLow;
        }

        public int FavorLimit(CharacterID characterID)
        {
            return PlayManager.PlayData.HeroineData.Characters[characterID].FavorLimit;
        }

        public bool IsCouple(CharacterID characterID)
        {
            return _characters[characterID].IsCouple;
        }

        public int CoupleCount()
        {
            // Counts the scene characters whose IsCouple is set; MaxDailyTalkCount builds on this.
            return _characters.Values.Count(c => c.IsCouple);
        }

        /// <summary>
        /// Activates only the parent; characters deactivated individually by HideCharacter stay
        /// hidden.
        /// </summary>
        public void ShowCharacter()
        {
            _characterParent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Activates one character; it shows only while the parent is also active.
        /// </summary>
        public void ShowCharacter(CharacterID characterID)
        {
            _characters[characterID].gameObject.SetActive(true);
        }

        /// <summary>
        /// Applies to the current body of every scene character.
        /// </summary>
        public void SetInteractable(bool interactable)
        {
            _characters.Values.ForEach(character => character.CharacterBody.Interactable = interactable);
        }

        public void SetInteractable(CharacterID characterID, bool interactable)
        {
            _characters[characterID].CharacterBody.Interactable = interactable;
        }

        /// <summary>
        /// Deactivates both the parent and each character, so a later reveal needs both overloads
        /// of ShowCharacter.
        /// </summary>
        public void HideCharacter()
        {
            _characterParent.gameObject.SetActive(false);
            _characters.ForEach(character => character.Value.gameObject.SetActive(false));
        }

        /// <summary>
        /// Passes spot, sector and set point straight to the character.
        /// </summary>
        public void SetCharacterSpot(CharacterID characterID, SpotID spotID, int sector, int setpoint)
        {
            _characters[characterID].SetSpot(spotID, sector, setpoint);
        }

        public void SetCharacterOrder(CharacterID characterID, int order)
        {
            _characters[characterID].SetOrder(order);
        }

        /// <summary>
        /// Deactivates the body of every pattern the character owns and reactivates the parent of
        /// its current body transform. The new body is not activated here; callers follow with
        /// SetCharacterBody.
        /// </summary>
        public void SetCharacterPattern(CharacterID characterID, CharacterPatternID patternID)
        {
            _characters[characterID].CharacterPatterns.ForEach(pattern => pattern.Value.CharacterBody.gameObject.SetActive(false));
            _characters[characterID].CharacterBody.CharacterBodyTransform.parent.gameObject.SetActive(true);
            _currentCharacterPattern[characterID] = patternID;
        }

        public void SetCharacterBody(CharacterID characterID, CharacterBodyBase characterBody)
        {
            _characters[characterID].SetCharacter(characterBody);
        }

        /// <summary>
        /// Returns false without storing when the name exceeds the limit, e.g. 9 characters. A null
        /// name throws on Length.
        /// </summary>
        public bool SetNickname(CharacterID characterID, string nickname)
        {
            if (nickname.Length > NickNameLengthLimit) return false;
            PlayManager.PlayData.HeroineData.Characters[characterID].NickName = nickname;
            return true;
        }

        /// <summary>
        /// ORs the bits in and leaves other flags untouched; the Unset* methods clear only the
        /// given bits with AND NOT.
        /// </summary>
        public void SetEvent(CharacterID characterID, EventID eventID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].EventID |= eventID;
        }

        public void UnsetEvent(CharacterID characterID, EventID eventID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].EventID &= ~eventID;
        }

        public void SetDate(CharacterID characterID, DateID dateID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].DateID |= dateID;
        }

        public void UnsetDate(CharacterID characterID, DateID dateID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].DateID &= ~dateID;
        }

        public void SetMission(CharacterID characterID, MissionID missionID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].MissionID |= missionID;
        }

        public void UnsetMission(CharacterID characterID, MissionID missionID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].MissionID &= ~missionID;
        }

        public void UpdateHeroineSummary(CharacterID characterID)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].HeroineSummary = characterID.CharacterName(true);
        }

        /// <summary>
        /// Adds without checking MaxDailyGiftCount; the talk counter below behaves the same way.
        /// </summary>
        public void IncreaseTodayGiftCount(CharacterID characterID, int amount = 1)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].TodayGiftCount += amount;
        }

        public void IncreaseTodayTalkCount(CharacterID characterID, int amount = 1)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].TodayTalkCount += amount;
        }

        /// <summary>
        /// Libido is changed with no clamping in either direction.
        /// </summary>
        public void IncreaseLibido(CharacterID characterID, int amount)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].Libido += amount;
        }

        public void DecreaseLibido(CharacterID characterID, int amount)
        {
            PlayManager.PlayData.HeroineData.Characters[characterID].Libido -= amount;
        }

        /// <summary>
        /// Clears the mission flags of every scene character, then gives Takane the housework bit
        /// when its CanSetMission is set.
        /// </summary>
        public void ResetMissionAndDate()
        {
            var characters = GetCanSetDateCharacter();
            characters.ForEach(
                characterId =>
                    PlayManager.PlayData.HeroineData.Characters[characterId].MissionID = MissionID.None
            );
            if (_characters[CharacterID.Takane].CanSetMission)
                PlayManager.PlayData.HeroineData.Characters[CharacterID.Takane].MissionID |= MissionID.TakaneHousework;
        }

        public void CalculateMission()
        {
        }

        /// <summary>
        /// For each scene character, a roll against its DateProb sets that character's own date bit
        /// on success and clears it on failure; other date bits are kept.
        /// </summary>
        public void CalculateDate()
        {
            var characters = GetCanSetDateCharacter();
            characters.ForEach(
                characterId =>
                {
                    if (RandomExtension.TryGetProbResult(characterId.DateProb()))
                        PlayManager.PlayData.HeroineData.Characters[characterId].DateID |= characterId.DateID();
                    else
                        PlayManager.PlayData.HeroineData.Characters[characterId].DateID &= ~characterId.DateID();
                }
            );
        }

        /// <summary>
        /// Writes each character's initial pattern ID into play data only; scene objects are
        /// untouched until a body is applied.
        /// </summary>
        public void ResetCharacterPattern()
        {
            _characters
                .ForEach(
                    characterAndCharacterData =>
                    {
                        PlayManager.PlayData.HeroineData.Characters[characterAndCharacterData.Key].CharacterPatternID =
                            characterAndCharacterData.Value._initCharacterPatternId;
                    }
                );
        }
        
        /// <summary>
        /// For each scene character: get its sector type (rolled once and then cached), derive the
        /// pattern type, pick and record a pattern, then apply the configured draw order and the
        /// chosen pattern's body.
        /// </summary>
        public void CalculateCharacterPattern()
        {
            _characters
                .ForEach(
                    characterAndCharacterData =>
                    {
                        var characterId = characterAndCharacterData.Key;
                        var type = GetCharacterPatternType(GetCharacterSectorType(characterId));
                        
                        SetTypedCharacterPattern(characterId, type, GetCharacterSectorType(characterId));
                        SetCharacterOrder(characterAndCharacterData.Key, characterAndCharacterData.Value.Order);
                        // GetCharacterPattern reads the ID just written by
                        // SetTypedCharacterPattern.
                        SetCharacterBody(characterAndCharacterData.Key, _characterPatterns[GetCharacterPattern(characterId)].CharacterBody);
                    }
                );
        }

        /// <summary>
        /// Clamps the new favor to between 0 and the component's FavorLimit and returns the change
        /// actually applied. From 90 with limit 100, +20 stores 100 and returns 10; from 5, -10
        /// stores 0 and returns -5. For an ID without a scene character, nothing is stored and the
        /// request is returned unchanged.
        /// </summary>
        public int IncreaseFavor(CharacterID characterID, int amount)
        {
            var amountClipped = amount;
            
            if (_characters.TryGetValue(characterID, out var character))
            {
                var characterDTO = PlayManager.PlayData.HeroineData.Characters.LookUp(characterID);
                var favor = Mathf.Clamp(characterDTO.Favor + amount, 0, character.FavorLimit);
                amountClipped = favor - characterDTO.Favor;
                characterDTO.Favor = favor;
            }
            
            // The summary refresh and notification run even when no favor was stored.
            UpdateHeroineSummary(characterID);

            _onFavorChanged.OnNext(characterID);

            return amountClipped;
        }

        #region IDailyProcess

        /// <summary>
        /// Adds one to DailyNum for couples only. The record is found through the component's own
        /// CharacterID rather than the dictionary key.
        /// </summary>
        public void DailyProcess()
        {
            _characters.ForEach(
                character =>
                {
                    if (character.Value.IsCouple)
                    {
                        PlayManager.PlayData.HeroineData.Characters[
                                character.Value.CharacterID]
                            .DailyNum++;
                    }
                }
            );
        }
        #endregion

        #region 라이프사이클

        /// <summary>
        /// Gift counts reset for everyone, but talk counts reset only for non-couples; couples
        /// return before that step and keep theirs.
        /// </summary>
        public void ResetTodayData()
        {
            _characters.ForEach(
                character =>
                {
                    PlayManager.PlayData.HeroineData.Characters[
                            character.Value.CharacterID]
                        .TodayGiftCount = 0;
                    if (character.Value.IsCouple) return;
                    PlayManager.PlayData.HeroineData.Characters[
                            character.Value.CharacterID]
                        .TodayTalkCount = 0;
                }
            );
        }

        /// <summary>
        /// Replaces the history with a dictionary that holds only Takane, pre-marked with the sleep
        /// pattern, so that pattern is skipped on Takane's next pick.
        /// </summary>
        public void ResetPatternHistory()
        {
            _dailyPatternHistory = new Dictionary<CharacterID, List<CharacterPatternID>>
            {
                { CharacterID.Takane, new List<CharacterPatternID> { CharacterPatternID.Takane_Sleep } }
            };
        }
        #endregion
        
        
        #region Private

        /// <summary>
        /// Returns a new list of every scene character ID, so callers may iterate while writing
        /// play data.
        /// </summary>
        private static List<CharacterID> GetCanSetDateCharacter()
        {
            return Instance._characters.Keys.ToList();
        }
        
        /// <summary>
        /// Date outranks Quest: a record with both the DateStart bit and a housework bit gives
        /// Date. The dictionary is only read.
        /// </summary>
        public SetCharacterSpecialAction SetCharacterDataAction(CharacterID characterID, ref Dictionary<CharacterID, CharacterDTO> characterDatas)
        {
            var characterData = characterDatas[characterID];

            if ((characterData.DateID & DateID.DateStart) != DateID.None)
            {
                return SetCharacterSpecialAction.Date;
            }

            if ((characterData.MissionID & MissionID.TakaneHousework) != MissionID.None ||
                (characterData.MissionID & MissionID.HiyoriTakaneHousework) != MissionID.None)
            {
                return SetCharacterSpecialAction.Quest;
            }
            return SetCharacterSpecialAction.None;
        }

        /// <summary>
        /// True when either housework bit is set, the same test SetCharacterDataAction uses for
        /// Quest.
        /// </summary>
        public bool IsMissioningCharacter(CharacterID characterID, ref Dictionary<CharacterID, CharacterDTO> characterDatas)
        {
            var characterData = characterDatas[characterID];
            return (characterData.MissionID & MissionID.TakaneHousework) != MissionID.None ||
                   (characterData.MissionID & MissionID.HiyoriTakaneHousework) != MissionID.None;
        }

        /// <summary>
        /// Evaluates the record's SectorID delegate against the scene character and returns Date
        /// only when that gives SelfRoom.
        /// </summary>
        public SetCharacterSpecialAction SetCharacterWithQuestSpecialAction(CharacterID characterID, ref Dictionary<CharacterID, CharacterDTO> characterDatas)
        {
            var characterData = characterDatas[characterID];
            if (characterData.SectorID(_characters[characterID]) == CharacterSectorID.SelfRoom)
            {
                return SetCharacterSpecialAction.Date;
            }

            return SetCharacterSpecialAction.None;
        }

        /// <summary>
        /// Keys of the play-data records that pass IsCanMissionCharacter.
        /// </summary>
        private List<CharacterID> GetMissioningCharacterIds()
        {
            return PlayManager.PlayData.HeroineData.Characters.Where(IsCanMissionCharacter)
                .Select(pair => pair.Key).ToList();
        }

        /// <summary>
        /// All four must hold: the mission start check, the record's LastMissionCharacterID exists
        /// in the scene, the record has the Takane housework bit, and that last-mission character's
        /// Status is All.
        /// </summary>
        private bool IsCanMissionCharacter(KeyValuePair<CharacterID, CharacterDTO> keyValuePair)
        {
            var data = keyValuePair.Value;
            return MissionManager.HasStartEffective(MissionID.None, MissionID.TakaneHousework, MissionID.HiyoriTakaneHousework) 
                   && _characters.TryGetValue(data.LastMissionCharacterID, out var character) 
                   && (data.MissionID & MissionID.TakaneHousework) != MissionID.None 
                   && character.Status == Status.All;
        }

        /// <summary>
        /// The first call for an ID stores a rolled value; later calls return that value, so the
        /// two calls in CalculateCharacterPattern agree.
        /// </summary>
        public SetSectorType GetCharacterSectorType(CharacterID characterID)
        {
            if (_currentCharacterSectorType.TryGetValue(characterID, out var currentSectorType))
            {
                return currentSectorType;
            }
            _currentCharacterSectorType[characterID] = RollSectorType(characterID);
            return _currentCharacterSectorType[characterID];
        }

        /// <summary>
        /// Only NoShow maps to Sleep; every other value, including unhandled ones, maps to Normal.
        /// </summary>
        public static CharacterPatternType GetCharacterPatternType(SetSectorType sectorType)
        {
            return sectorType switch
            {
                SetSectorType.NoShow => CharacterPatternType.Sleep,
                SetSectorType.LivingRoom => CharacterPatternType.Normal,
                SetSectorType.Kitchen => CharacterPatternType.Normal,
                SetSectorType.SecondFloor => CharacterPatternType.Normal,
                SetSectorType.SelfRoom => CharacterPatternType.Normal,
                _ => CharacterPatternType.Normal
            };
        }

        /// <summary>
        /// NoShow and SelfRoom give the same place: the own room for Takane and Asami, and the main
        /// sector of MioHome for Mio. The three shared rooms sit in Home for all three characters.
        /// Any other character or sector type throws, and the exception names characterID even when
        /// the sector type is at fault.
        /// </summary>
        public static (SpotID, int) GetSpotAndSector(CharacterID characterID, SetSectorType sectorType)
        {
            return sectorType switch
            {
                SetSectorType.NoShow => characterID switch
                {
                    CharacterID.Takane => (SpotID.Home, (int)RoomID.TakaneRoom),
                    CharacterID.Asami => (SpotID.Home, (int)RoomID.AsamiRoom),
                    CharacterID.Mio => (SpotID.MioHome, (int)SectorID.Main),
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.LivingRoom => characterID switch
                {
                    CharacterID.Takane or CharacterID.Asami or CharacterID.Mio => (SpotID.Home, (int)RoomID.LivingRoom),
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.Kitchen => characterID switch
                {
                    CharacterID.Takane or CharacterID.Asami or CharacterID.Mio => (SpotID.Home, (int)RoomID.Kitchen),
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.SecondFloor => characterID switch
                {
                    CharacterID.Takane or CharacterID.Asami or CharacterID.Mio => (SpotID.Home, (int)RoomID.SecondFloor),
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.SelfRoom => characterID switch
                {
                    CharacterID.Takane => (SpotID.Home, (int)RoomID.TakaneRoom),
                    CharacterID.Asami => (SpotID.Home, (int)RoomID.AsamiRoom),
                    CharacterID.Mio => (SpotID.MioHome, (int)SectorID.Main),
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
            };
        }

        /// <summary>
        /// Compares Takane's current sector from play data with the requested type; NoShow is
        /// always false and other characters throw.
        /// </summary>
        private static bool IsSectorCheck(CharacterID characterID, SetSectorType sectorType)
        {
            return sectorType switch
            {
                SetSectorType.NoShow => false,
                SetSectorType.LivingRoom => characterID switch
                {
                    CharacterID.Takane => PlayManager.PlayData.TakaneData.CurrentSectorID is CharacterSectorID.LivingRoom,
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.Kitchen => characterID switch
                {
                    CharacterID.Takane => PlayManager.PlayData.TakaneData.CurrentSectorID is CharacterSectorID.Kitchen,
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.SecondFloor => characterID switch
                {
                    CharacterID.Takane => PlayManager.PlayData.TakaneData.CurrentSectorID is CharacterSectorID.SecondFloor,
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                SetSectorType.SelfRoom => characterID switch
                {
                    CharacterID.Takane => PlayManager.PlayData.TakaneData.CurrentSectorID is CharacterSectorID.SelfRoom,
                    _ => throw new System.ArgumentOutOfRangeException(nameof(characterID), characterID, null)
                },
                _ => throw new System.ArgumentOutOfRangeException(nameof(sectorType), sectorType, null)
            };
        }

        /// <summary>
        /// Picks, among patterns matching the type, spot and sector that this character owns and
        /// that are interactable, the one with the lowest allocation count not yet in today's
        /// history. With counts A=3 and B=1 and B already used, A is picked. When none qualifies,
        /// the enum's default value is looked up like any other ID.
        /// </summary>
        private void SetTypedCharacterPattern(CharacterID characterID, CharacterPatternType type, SetSectorType sectorType)
        {
            var (spotID, sectorID) = GetSpotAndSector(characterID, sectorType);
            var patternId = _characterPatterns.Where(
                    pair => pair.Value.CharacterPatternType == type && 
                            pair.Value.SetSpotID == spotID && 
                            pair.Value.SetSectorID == sectorID && 
                            _characters[characterID].ContainsCharacterPattern(pair.Key) &&
                            _characters[characterID].CharacterPatterns[pair.Key].IsInteractable()
                ).Select(pair => pair.Key)
                .OrderBy(id => PlayManager.PlayData.CharacterPatternAllocation.LookUp(id))
                .FirstOrDefault(id => !_dailyPatternHistory[characterID].Contains(id));

            // The chosen ID is written into play data, which GetCharacterPattern reads afterwards.
            PlayManager.PlayData.HeroineData.Characters[characterID].CharacterPatternID = patternId;

            // Starts the pattern's first animation at once with the last argument 0, so a pattern
            // needs at least one animation.
            _characters[characterID].CharacterBody.PlayClipImmediately(
                _characterPatterns[patternId].PlayingAnimations[0].SkinName,
                _characterPatterns[patternId].PlayingAnimations[0].AnimationName,
                _characterPatterns[patternId].PlayingAnimations[0].IsLoop,
                0
            );

            _characters[characterID].SetCharacterSectorID(_characterPatterns[patternId].CurrentSectorID);

            // Recording the pick keeps it from repeating today. Sleep patterns do not raise the
            // allocation count, so they do not shift the ordering for later picks.
            _dailyPatternHistory[characterID].Add(patternId);
            if (_characterPatterns[patternId].CharacterPatternType is not CharacterPatternType.Sleep)
                PlayManager.PlayData.CharacterPatternAllocation[patternId]++;
        }

        /// <summary>
        /// Converts an absolute target into a delta for IncreaseFavor, so clamping still applies:
        /// from 40, a target of 70 passes +30, and a target of 150 with limit 100 stores 100.
        /// </summary>
        public static void SetFavor(CharacterID characterID, int favor)
        {
            CharacterManager.Instance.IncreaseFavor(characterID,
                favor - PlayManager.PlayData.HeroineData.Characters.LookUp(characterID).Favor);
        }

        #endregion
        #endregion
    }
}
