namespace Obmelia.GameSystem
{
    // One line of a scenario: speaker and text
    public class ScenarioData
    {
        public string Name;
        public string Text;
    }
}
