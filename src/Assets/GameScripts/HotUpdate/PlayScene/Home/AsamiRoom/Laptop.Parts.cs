namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public partial class Laptop
    {
        // A player or spot status changed: the laptop shows as it now stands (dirty until its Wi-Fi is fixed)
        public void OnStatusChanged(SpotObject spotObject) => Show();
    }

    public partial class NormalLaptop
    {
        public Laptop _laptop;
        public bool Interactable;

        public void Init(Laptop laptop) => _laptop = laptop;
    }
}
