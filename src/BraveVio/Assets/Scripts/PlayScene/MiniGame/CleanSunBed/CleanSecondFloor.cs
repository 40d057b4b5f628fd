
/*
 * Second-floor variant of CleanSunbed that changes the name, type and guide text and makes CanSet
 * return false.
 */
namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public class CleanSecondFloor : CleanSunbed
    {
        public override string Name => "secondFloor";
        public override MiniGameType Type => MiniGameType.SecondChildren;
        public override string GuideText => GetText("片付いたあとに次の作業に移ろう");
        public override bool CanSet => false;
    }
}
