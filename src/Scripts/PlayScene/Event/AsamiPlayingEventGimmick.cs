namespace Constants.Gimmick
{
    // Asami playing her game; her accessory can be taken off
    public class AsamiPlayingEventGimmick : EventGimmick
    {
        public bool AccessoryOn = true;

        public void OffAccessory() => AccessoryOn = false;
    }
}
