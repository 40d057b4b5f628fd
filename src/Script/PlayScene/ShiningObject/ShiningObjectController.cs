using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Mission.HeroineShiningObjectMission;
using Obmelia.PlayScene.UI;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The scene's sparkles: registered with ShiningObjectHandler, hidden until a heroine's mission borrows them;
    // a click on a borrowed one is handed to her running shining-object mission
    public class ShiningObjectController : MonoBehaviour, IInitializable
    {
        public static ShiningObjectController Instance;

        // What a heroine lost among her sparkles: found with the last one
        public static readonly Dictionary<CharacterID, ItemID> LostItems = new() { { CharacterID.Takane, ItemID.CoupleRing } };

        public readonly Dictionary<CharacterID, List<ShiningObjectBase>> _booted = new();
        public readonly Dictionary<CharacterID, ShiningObjectBase> _controlling = new();
        public readonly Dictionary<CharacterID, ShiningArea> _areas = new();

        public void Awake() => Instance = this;

        public void Init()
        {
            // the heroines' sparkle missions join the mission list with the sparkles
            MissionManager.Instance.AddMission(MissionID.Takane_Find_Ring, new TakaneFindRingMission());
            ShiningObjectHandler.Init();
            foreach (var shining in FindObjectsOfType<ShiningObjectBase>(true))
            {
                var spot = shining.GetComponentInParent<Spot>(true);
                var sector = shining.GetComponentInParent<Sector>(true);
                var sectorID = spot == null ? 0 : spot.Sectors.FirstOrDefault(p => p.Value == sector).Key;
                shining.Init(new ShiningObjectData(spot == null ? SpotID.None : spot.SpotID, sectorID, shining.transform.GetSiblingIndex()));
                if (ShiningObjectHandler.AddShiningObject(shining, shining.Data)) shining.gameObject.SetActive(false);
            }
        }

        static HeroineShiningObjectMission RunningMission(CharacterID characterID) => MissionManager.MissionCollection
            .OfType<HeroineShiningObjectMission>().FirstOrDefault(m => m.CharacterID == characterID && MissionManager.IsRunning(m._id));

        // Lends up to count free sparkles to the heroine: they show and can be clicked
        public void BootShiningObject(CharacterID characterID, int count)
        {
            ClearShiningObject(characterID);
            var free = ShiningObjectHandler._shiningObjectDatas.Keys.OfType<ShiningObjectBase>()
                .Where(s => s != null && !_booted.Values.Any(list => list.Contains(s))).Take(count).ToList();
            _booted[characterID] = free;
            foreach (var shining in free)
            {
                ShiningObjectHandler.SetAvailable(shining, true);
                ShiningObjectHandler.SetClickFunction(shining, () => Click(characterID, shining));
                shining.Interactable = true;
                shining.gameObject.SetActive(true);
            }
        }

        // The clicked sparkle becomes the one the heroine's mission inspects
        public bool Click(CharacterID characterID, ShiningObjectBase shining)
        {
            var mission = RunningMission(characterID);
            if (mission == null || !ShiningObjectHandler.IsAvailable(shining)) return false;
            _controlling[characterID] = shining;
            // the first find tells the mission where her sparkles lie
            if (!_areas.ContainsKey(characterID))
                _areas[characterID] = EventUtil.Raise(EventState.SetShiningObjectRandomPosition, new EventStateArgs { ShiningObjectData = new ShiningArea() }).ShiningObjectData;
            mission.SetClickFunction();
            return true;
        }

        public int GetAvailableCount(CharacterID characterID = CharacterID.None) => _booted
            .Where(p => characterID == CharacterID.None || p.Key == characterID).Sum(p => p.Value.Count(ShiningObjectHandler.IsAvailable));

        public ShiningObjectBase GetControllingShiningObject(CharacterID characterID, Predicate<IShiningObject> match = null) =>
            _controlling.TryGetValue(characterID, out var shining) && ShiningObjectHandler.IsAvailable(shining) && (match == null || match(shining)) ? shining : null;

        // The sparkle is found: it goes away; with the heroine's last one her lost item is found and her mission ends
        public void Receive(ShiningObjectBase shining)
        {
            ShiningObjectHandler.SetAvailable(shining, false);
            shining.gameObject.SetActive(false);
            var owner = _booted.FirstOrDefault(p => p.Value.Contains(shining)).Key;
            CommonUIManager.Instance?.ShowNotice(LocalizeManager.LocalizeText("Shining.Found"));
            if (owner == CharacterID.None || GetAvailableCount(owner) > 0) return;
            if (LostItems.TryGetValue(owner, out var item)) ItemManager.Instance.IncreaseIHave(item, 1);
            var mission = RunningMission(owner);
            if (mission != null) EndMission(mission).Forget();
        }

        static async UniTask EndMission(HeroineShiningObjectMission mission)
        {
            await DialogueManager.Instance.Play(mission.EndEvent);
            await MissionManager.Instance.CompleteMission(mission._id);
        }

        // The heroine's sparkles go back into hiding
        public void ClearShiningObject(CharacterID characterID)
        {
            if (!_booted.Remove(characterID, out var list)) return;
            _controlling.Remove(characterID);
            _areas.Remove(characterID);
            foreach (var shining in list.Where(s => s != null))
            {
                ShiningObjectHandler.SetAvailable(shining, false);
                ShiningObjectHandler.SetClickFunction(shining, null);
                shining.gameObject.SetActive(false);
            }
        }
    }
}
