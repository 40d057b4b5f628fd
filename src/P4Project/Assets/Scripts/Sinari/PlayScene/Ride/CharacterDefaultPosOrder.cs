using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Ride
{
    // The map's default places of the people, per sector in priority order (Sectors[i] -> InitPeopleDefaultPos[i]);
    // the people still placed by default are a sector's live list
    public class CharacterDefaultPosOrder : MonoBehaviour
    {
        public List<int> Sectors = new();
        public List<List<CharacterDefaultPos>> InitPeopleDefaultPos = new();
        readonly Dictionary<int, List<CharacterDefaultPos>> _people = new();

        public int GetDefaultPosOrderPriority(int sector) => Sectors.IndexOf(sector);

        public List<CharacterDefaultPos> GetPeopleDefaultPos(int sector)
        {
            if (_people.TryGetValue(sector, out var people)) return people;
            int priority = GetDefaultPosOrderPriority(sector);
            if (priority < 0) return null;
            return _people[sector] = new List<CharacterDefaultPos>(InitPeopleDefaultPos[priority]);
        }
    }
}
