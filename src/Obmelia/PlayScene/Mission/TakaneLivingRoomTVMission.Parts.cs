using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public partial class TakaneLivingRoomTVMission
    {
        // Takane's first request: no mission before it
        public const MissionID PrevMission = MissionID.None;

        // She asks once her favour is high enough and the mission before hers (if any) is done
        public bool IsCanTakanePhoneCall(MissionID prevMission) =>
            !IsFinished && (prevMission == MissionID.None || MissionManager.Instance.HasFinished(prevMission)) &&
            DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane).Favor >= NeedFavor;

        // Back to the spot the player is in
        public UniTask Map()
        {
            SpotManager.Instance.ShowCurrentSpot();
            return UniTask.CompletedTask;
        }
    }

    // A flow step handed on: it runs
    public static class CFlowEvent
    {
        /// <summary>
        /// Fire and forget: the caller does not wait, and exceptions are not rethrown to it.
        /// </summary>
        public static void Send(UniTask flow) => flow.Forget();
    }

    // The rooms' models: a room holds the objects a mission shows in it (e.g. the broken fuse box of Takane's TV mission)
    public static class SpotMap
    {
        public const RoomID LivingRoomID = RoomID.LivingRoom;

        /// <summary>
        /// A new model on every call; it holds nothing but the id.
        /// </summary>
        public static RoomModel GetModel(this RoomID roomID) => new(roomID);
    }

    public class RoomModel
    {
        readonly RoomID _roomID;
        public RoomModel(RoomID roomID) => _roomID = roomID;

        /// <summary>
        /// Searched on every read, including inactive objects. A Home object must exist in the
        /// scene.
        /// </summary>
        public List<ShiningObjectEnvironmentEntity> ShiningObjectEnvironmentEntities =>
            Object.FindObjectOfType<Home.Home>(true)._rooms[_roomID].GetComponentsInChildren<ShiningObjectEnvironmentEntity>(true).ToList();
    }

    // An object of a room that a mission shows while it plays
    public class ShiningObjectEnvironmentEntity : MonoBehaviour
    {
        public MissionID MissionID;
        public SpotID SpotID;
    }

    // The scenarios missions play: a mission's start scene
    public enum DesignModeScenarioID { Scenario_Play_Mission_Takane_LivingRoomTV }

    public static class DesignModeScenario
    {
        static readonly Dictionary<DesignModeScenarioID, EventID> Scenes = new()
        {
            { DesignModeScenarioID.Scenario_Play_Mission_Takane_LivingRoomTV, TakaneLivingRoomTVMission.StartEvent },
        };

        /// <summary>
        /// Throws KeyNotFoundException for an id that has no entry in Scenes.
        /// </summary>
        public static UniTask Execute(DesignModeScenarioID scenarioID) => DialogueManager.Instance.Play(Scenes[scenarioID]);
    }
}
