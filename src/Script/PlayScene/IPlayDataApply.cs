using System;

namespace Obmelia.PlayScene
{
    // Play-scene phase 3: objects read the loaded play data.
    public interface IPlayDataApply
    {
        // extra listeners (e.g. UI panels) called when the play data is applied
        public static Action ActionForPlayData;

        void ApplyPlayData();
    }
}
