namespace Obmelia.PlayScene.Home.PlayerRoom
{
    // The story's variables: the scenario engine's parameters, by name (unset = the type's default).
    public static class Variables
    {
        public static T Get<T>(VariableID id)
        {
            var engine = ScenarioManager.Instance != null ? ScenarioManager.Instance.Engine : null;
            return engine != null && engine.Param.GetParameter(id.ToString()) is T value ? value : default;
        }
    }
}
