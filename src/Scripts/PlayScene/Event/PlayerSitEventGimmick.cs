namespace Constants.Gimmick
{
    // The player sitting beside Asami
    public class PlayerSitEventGimmick : EventGimmick { }
}
