namespace Obmelia.PlayScene.LightHouse.Outside
{
    public partial class LightHouseCleaning
    {
        // Each swarm numbered (sprayed off towards the cleaning's point) and shown while dirty; the last one cleared marks the lighthouse clean
        public void Link()
        {
            var data = DataRepositoryManager.Instance.GetLighthouseCleaningData();
            for (int i = 0; i < _swarms.Length; i++)
            {
                _swarms[i].Init(i, this);
                data.CleanPointTranCache[i] = transform;
            }
            data.ClearLeftObjects = OnCleanCompleted;
            DataRepositoryManager.Instance.UpdateLighthouseCleaningData(data);
            ApplyPlayData();
            foreach (var swarm in _swarms)
                if (swarm.gameObject.activeSelf) swarm.Show();
        }

        public void OnCleanCompleted()
        {
            var data = DataRepositoryManager.Instance.GetLighthouseCleaningData();
            data.CleanCompleted = true;
            data.CleanedSwarmIDs.Clear();
            for (int i = 0; i < _swarms.Length; i++) data.CleanedSwarmIDs.Add(i);
            DataRepositoryManager.Instance.UpdateLighthouseCleaningData(data);
            ApplyPlayData();   // the swarm left goes: a cleaned lighthouse shows none
            foreach (var outside in GetComponentsInParent<LightHouseOutside>(true)) outside.RefreshTimely();
            Mission.SceneManager.Instance.EndScene();
        }
    }
}
