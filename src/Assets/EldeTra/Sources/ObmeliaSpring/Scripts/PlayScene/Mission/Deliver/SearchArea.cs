namespace Obmelia.PlayScene.Mission.Deliver
{
    // One place of the area search: whether the player should look there and whether its mark shows
    public class SearchArea
    {
        public readonly string Name;
        public bool isSearchTarget;
        public bool IsMarked { get; private set; }

        public SearchArea(string name) => Name = name;

        public void ShowMark() => IsMarked = true;
        public void QuickShowMark() => IsMarked = true;
        public void HideMark() => IsMarked = false;
    }
}
