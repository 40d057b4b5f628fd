using Obmelia.PlayScene.MadFox;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The treasure story after the first chain: the black screen panel the shrine cleaning scene fades through
    public static partial class Scenes
    {
        static partial void BuildTreasureMissions(PlayParts parts)
        {
            Add<Image>(parts.Canvas, "BlackPanel").gameObject.AddComponent<BlackPanel>();
        }
    }
}
