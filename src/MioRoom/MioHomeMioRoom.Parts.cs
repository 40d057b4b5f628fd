/*
 * Adds set points, a spot root, the mioRoomL2D object and a floor enter point to Mio's room, and
 * gives every Mio home room the shared play scene and play data.
 */
using MPack;
using UnityEngine;

namespace Obmelia.PlayScene.MioHome.MioRoom
{
    // Mio's room: it slides in from its floor's enter point with Mio's figure
    public partial class MioHomeMioRoom
    {
        public enum SetPointID
        {
            /// <summary>
            /// TownSetPoint is fixed at 10, apart from the others, which are numbered 0 to 4.
            /// </summary>
            In, Out, Bed, Desk, RabbitHouse, TownSetPoint = 10,
        }

        [SerializeField] public Transform _spotRootPC;
        [SerializeField] public GameObject mioRoomL2D;
        [SerializeField] public Vector3 _floorEnterPoint;
    }
}

namespace Obmelia.PlayScene.MioHome
{
    public abstract partial class MioHomeRoom
    {
        public static GamePlayScene gamePlayScene => GamePlayScene.Instance;
        public static GamePlayData gamePlayData => GamePlayData.Instance;
    }
}
