using Obmelia.PlayScene.Mission;
using UnityEngine;

namespace Obmelia.Host
{
    // Takane's missions (MissionManager keeps them by ID) and the Bait4/Bedding1/HealthyBody skills (the skill tree lists
    // them); the living room holds the broken fuse box her TV mission shows while its scene plays (hidden until then).
    public static partial class Scenes
    {
        static partial void BuildTakaneMissions(PlayParts parts)
        {
            var livingRoom = parts.Root.transform.Find("Spots/Home/LivingRoom");
            var fuseBox = Hidden(livingRoom, "FuseBox").AddComponent<ShiningObjectEnvironmentEntity>();
            fuseBox.MissionID = MissionID.Takane_LivingRoomTV;
            fuseBox.SpotID = SpotID.DetailedFuseBox3;
            fuseBox.gameObject.AddComponent<SpriteRenderer>();
        }
    }
}
