namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        public bool _isShow;

        // The home the object stands in.
        public Home.Home _home => GetComponentInParent<Home.Home>(true);

        // The object comes along as its room is entered.
        public void Move() => Show();

        /// <summary>
        /// The time is not used here; subclasses may show by time.
        /// </summary>
        public virtual void Show(TimeID time) => Show();

        /// <summary>
        /// Only clears the flag; the object stays visible.
        /// </summary>
        public void UnInteract() => Interactable = false;
    }
}
