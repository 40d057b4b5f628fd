using System.Linq;

namespace Obmelia.PlayScene
{
    // The heroines' schedule: each time slot rolls where a heroine stays (asleep at night), applies her pattern and shows her;
    // entering a spot shows them too; a new day clears today's gifts and talks and the pattern history
    public partial class CharacterManager : ISubscriber, ITimelyProcess, IDailyRefresh, IPlayDataApply
    {
        // Where a body may be set by the schedule: All = fixed (never re-set), InMenu / InGame = free
        public enum Status { None, All, InMenu, InGame }

        // Asami's place in the scene (events look it up)
        public Character AsamiManager => _characters != null && _characters.TryGetValue(CharacterID.Asami, out var asami) ? asami : GetComponentsInChildren<Character>(true).FirstOrDefault(c => c.CharacterID == CharacterID.Asami);

        public void SetCharacterSpot(CharacterID characterID, SpotID spotID, int sector, SetPointID setPoint) =>
            SetCharacterSpot(characterID, spotID, sector, (int)setPoint);

        // the heroines show with the spot the player enters; a favour change updates the windows that show her, and a
        // heroine whose favour reached her limit is offered her couple event; her stories are offered as their conditions
        // come (a favour change, each time slot)
        // (Obmelia.Settings.UpdateHeroineEvent: "raised when a heroine's data (favor, state) changed")
        public void SubscribeObserver()
        {
            // With no SpotManager nothing subscribes, so entering a spot then shows no one.
            if (SpotManager.Instance != null)
                SpotManager.Instance.OnSpotEnter.Subscribe(new Observer<SpotID> { _name = nameof(CharacterManager), _action = _ => ShowCharacter() });
            _onFavorChanged.Subscribe(new Observer<CharacterID> { _name = nameof(CharacterManager), _action = id =>
            {
                Obmelia.Settings.EventDispatcher.Raise(new Obmelia.Settings.UpdateHeroineEvent { CharacterID = id });
                // The update event is raised for every favour change; only heroines go on to their
                // events.
                if (_characters[id] is not Heroine heroine) return;
                if (IsCouple(id)) heroine.OfferCoupleEvent();
                heroine.OfferHeroineEvents();
            } });
        }

        public void TimelyProcess()
        {
            // The history is made on first use, so the first time slot works before any new day.
            if (_dailyPatternHistory == null) ResetPatternHistory();
            _currentCharacterSectorType ??= new();
            foreach (var id in _characters.Keys.ToList())
            {
                // TryAdd keeps the history of a character already in it and gives a new one an
                // empty history; RollSectorType needs the entry.
                _dailyPatternHistory.TryAdd(id, new());
                _currentCharacterSectorType[id] = RollSectorType(id);
            }
            // Patterns are worked out from the rooms just rolled, before the play data is applied
            // and the heroines are shown.
            CalculateCharacterPattern();
            ApplyPlayData();
            ShowCharacter();
            // her couple event too: after a load her favour stays at its limit with no change to offer it again
            foreach (var heroine in _characters.Values.OfType<Heroine>()) { if (heroine.IsCouple) heroine.OfferCoupleEvent(); heroine.OfferHeroineEvents(); }
        }

        public void RefreshDaily()
        {
            ResetTodayData();
            // Clearing the history makes every pattern free again for the new day.
            ResetPatternHistory();
            CalculateDate();
        }

        // Night: asleep; else one of the rooms by their weights, of those where she has a pattern not yet used today
        // (SetTypedCharacterPattern takes no pattern twice a day)
        public SetSectorType RollSectorType(CharacterID characterID)
        {
            // At night she sleeps, whatever patterns are left.
            if (TimeManager.Instance != null && TimeManager.Instance.CurrentTime == TimeID.Night) return SetSectorType.NoShow;
            // Needs her entry in the history; TimelyProcess adds it before rolling.
            var left = _characters[characterID].CharacterPatterns.Where(pair => !_dailyPatternHistory[characterID].Contains(pair.Key)).Select(pair => pair.Value._setSectorType).ToList();
            // NoShow is never drawn by weight, and a room is drawn only if a pattern for it is
            // left.
            var rooms = SetSectorRandomDatas.Where(pair => pair.Key != SetSectorType.NoShow && left.Contains(pair.Key)).ToList();
            // Weights 2 and 3 give a roll in 0..5: below 2 picks the first room, from 2 up to 5
            // picks the second.
            var roll = UnityEngine.Random.Range(0f, rooms.Sum(pair => pair.Value.Weight));
            foreach (var pair in rooms)
            {
                if (roll < pair.Value.Weight) return pair.Key;
                roll -= pair.Value.Weight;
            }
            // Reached when the roll equals the total (Unity's float range includes its top) or no
            // room is left, which gives NoShow.
            return rooms.Count > 0 ? rooms[^1].Key : SetSectorType.NoShow;
        }
    }
}
