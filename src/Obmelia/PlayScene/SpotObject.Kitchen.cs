namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // The object's click area and its animated picture (an object is hidden from clicks and sight by switching them off)
        public UnityEngine.BoxCollider2D BoxCollider2D => GetComponent<UnityEngine.BoxCollider2D>();
        /// <summary>
        /// Both are looked up on every read and are null when the component is absent.
        /// </summary>
        public Spine.Unity.SkeletonGraphic SkeletonGraphic => GetComponent<Spine.Unity.SkeletonGraphic>();
    }
}
