using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.MainSector;
using UnityEngine;

namespace Obmelia.Host
{
    // Julia sunbathes in the beach's main sector (Main/Spots/Beach/MainSector/Julia): the sector shows her with its spot objects
    public static partial class Scenes
    {
        static partial void BuildJulia(PlayParts parts)
        {
            var sector = parts.Root.GetComponentInChildren<BeachMainSector>(true);
            if (sector == null) return;
            var julia = Add<Obmelia.PlayScene.Beach.MainSector.Julia.Julia>(sector.transform, "Julia");
            julia.DataID = DataID.Julia;
            julia._animator = julia.gameObject.AddComponent<Animator>();
            sector._spotObjects.Add(julia);
            parts.Manager._managers.Add(julia);
        }
    }
}
