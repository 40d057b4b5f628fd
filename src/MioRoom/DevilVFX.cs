using System.Collections.Generic;

namespace MPack
{
    // The warp effects of the home's residents: each one's animator state
    public static class DevilVFX
    {
        public enum VFXID { WarpIn, WarpOut }

        public class VFX
        {
            public string Clip;
        }

        public static readonly Dictionary<VFXID, VFX> VFXs = new()
        {
            { VFXID.WarpIn, new VFX { Clip = "WarpIn" } },
            { VFXID.WarpOut, new VFX { Clip = "WarpOut" } },
        };
    }
}
