using Cysharp.Threading.Tasks;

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

        // The TV was fixed during the mission (kept in the mission's save data)
        public bool IsTVFixed
        {
            get => DataRepositoryManager.Instance.GetMissionData(_id)?.Datas.ContainsKey((int)MiniGameID) ?? false;
            set
            {
                var dto = DataRepositoryManager.Instance.GetMissionData(_id);
                if (value) dto.Datas[(int)MiniGameID] = 1;
                else dto.Datas.Remove((int)MiniGameID);
                DataRepositoryManager.Instance.UpdateMissionData(dto);
            }
        }

        // Back from the mini-game to the living room
        public UniTask Map()
        {
            SpotManager.Instance?.ShowCurrentSpot();
            return UniTask.CompletedTask;
        }
    }
}
