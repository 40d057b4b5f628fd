using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.MainSector;
using Obmelia.PlayScene.Beach.MainSector.OldMan;
using Obmelia.PlayScene.Common;
using UnityEngine;

namespace Obmelia.Host
{
    // The beach's main sector chores: the cleaning with its pieces of trash, and the old man who finishes it
    public static partial class Scenes
    {
        static partial void BuildBeachNpcs(PlayParts parts)
        {
            var beach = NpcSector(parts, "Beach", "MainSector");
            // without the beach spot the sector stands for it (the cleaning spends the beach's AP)
            if (beach.GetComponentInParent<Obmelia.PlayScene.Beach.Beach>(true) == null) beach.gameObject.AddComponent<Obmelia.PlayScene.Beach.Beach>();
            var cleaning = Add<BeachCleaning>(beach, "Cleaning");
            var trashes = new BeachTrash[2];
            for (int i = 0; i < trashes.Length; i++)
            {
                trashes[i] = Add<BeachTrash>(beach, "Trash" + (i + 1));
                trashes[i]._cleaning = cleaning;
                trashes[i]._hideCleanCount = i + 1;
            }
            trashes[1].gameObject.SetActive(false);
            cleaning._eachLevelTrashes = new[] { new BeachLevelTrash { _trashes = trashes } };
            cleaning._cleanCompleteShowObjects = new[] { Go(cleaning.transform, "Mess") };
            cleaning.Init(SectorID.Main);

            var oldMan = Add<BeachOldMan>(beach, "OldMan");
            oldMan._bubble = Go(oldMan.transform, "Bubble");
            oldMan._animator = oldMan.gameObject.AddComponent<Animator>();
            oldMan._beachCleaning = cleaning;

            parts.Manager._managers.AddRange(new MonoBehaviour[] { cleaning, oldMan });
        }
    }
}
