/*
 * Both properties fetch the statue's collider and Spine skeleton from its game object on each
 * read.
 */
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public partial class FoxStatue
    {
        public BoxCollider2D BoxCollider2D => GetComponent<BoxCollider2D>();

        public SkeletonGraphic SkeletonGraphic => GetComponent<SkeletonGraphic>();
    }
}
