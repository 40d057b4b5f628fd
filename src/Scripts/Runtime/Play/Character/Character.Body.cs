/*
 * Holds the heroine's scene-side state: her pattern bodies and the one in use, her spot, sector
 * and set point, and favour read live from the play data. Init passes her ID to each pattern's
 * body. SetSpot writes her place both here and into her saved record, then moves her under the set
 * point. SetCharacter switches which body is visible.
 */
using System.Collections.Generic;
using System.Linq;
using CysharpExtension;
using Obmelia.PlayScene.CharacterPattern;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A heroine's bodies (one per pattern) and the spot set point she stands at
    public partial class Character : IInitializable<CharacterID>
    {
        [SerializeField] public CharacterBodyBase _body;
        [SerializeField] public Dictionary<CharacterPatternID, CharacterPatternBase> CharacterPatterns = new();
        public CharacterManager.Status Status = CharacterManager.Status.All;

        public SpotID SpotID { get; set; }
        public int Sector { get; set; }
        public int SetPoint { get; set; }
        public CharacterSectorID SectorID { get; set; }

        public CharacterBodyBase Body => _body;
        public CharacterBodyBase CharacterBody => _body;
        /// <summary>
        /// Read from the play data on every access; 0 when she has no record, so a missing heroine
        /// counts as a couple only if FavorLimit is 0 or below.
        /// </summary>
        public int Favor => PlayManager.PlayData.HeroineData.Characters.LookUp(CharacterID)?.Favor ?? 0;
        // a heroine whose favour reached her limit is the player's partner
        public bool IsCouple => Favor >= FavorLimit;
        public bool CanSetMission => _body != null && _body.CanSetMission;

        public virtual void Init(CharacterID characterID)
        {
            CharacterID = characterID;
            // Patterns without a body are skipped; each body is given the ID and then has its
            // dialogues refreshed, in that order.
            foreach (var pattern in CharacterPatterns.Values)
                if (pattern.CharacterBody != null)
                {
                    pattern.CharacterBody.Init(characterID);
                    pattern.CharacterBody.RefreshDialogues();
                }
        }

        /// <summary>
        /// Copies only the spot and sector; the set point keeps its value and the object is not
        /// moved, unlike SetSpot.
        /// </summary>
        public void ApplyPlayData(CharacterDTO data)
        {
            SpotID = data.Spot;
            Sector = data.sector;
        }

        public string GetText(CharacterID characterID) => characterID.CharacterName(true);
        public string GetText(SubHeroineID subHeroineID) => LocalizeManager.LocalizeText($"SUBHEROINE_{subHeroineID}");

        public bool ContainsCharacterPattern(CharacterPatternID patternID) => CharacterPatterns.ContainsKey(patternID);

        // Stands at the spot's set point (the heroine is shown with that sector)
        public void SetSpot(SpotID spotID, int sector, int setPoint)
        {
            SpotID = spotID;
            Sector = sector;
            SetPoint = setPoint;
            var data = PlayManager.PlayData.HeroineData.Characters.LookUp(CharacterID);
            // Keeps her saved record in step, so ApplyPlayData later reads back the same spot and
            // sector.
            if (data != null) { data.Spot = spotID; data.sector = sector; }
            // The set point is looked up only for a registered spot; when it is missing or null
            // she keeps her current parent. With false, her local position values stay and now
            // count from the point.
            var point = SpotManager.Instance != null && SpotManager.Instance._spots != null && SpotManager.Instance._spots.ContainsKey(spotID)
                ? SpotManager.Instance.GetCharacterSetPoint(spotID, sector, setPoint) : null;
            if (point != null) transform.SetParent(point, false);
        }

        // Shows the pattern's body and hides the others
        public void SetCharacter(CharacterBodyBase body)
        {
            // Every other pattern body is hidden first, so only the given body stays active;
            // passing null hides them all and clears _body.
            foreach (var pattern in CharacterPatterns.Values)
                if (pattern.CharacterBody != null && pattern.CharacterBody != body) pattern.CharacterBody.gameObject.SetActive(false);
            _body = body;
            if (body == null) return;
            body.gameObject.SetActive(true);
            body.RefreshDialogues();
            // her interaction buttons are the ones of the body she has now
            Managers.Object.Pc.GetCharacterByCharacterIDWithoutClone(CharacterID).InteractionData.UIDatas = body.InteractionDatas.Select(d => d.Name).ToList();
        }

        public void SetCharacterSectorID(CharacterSectorID sectorID) => SectorID = sectorID;
    }
}
