using System;

namespace Obmelia
{
    // Game-wide callbacks; the scene changer invokes BackToTitle when the player returns to the title.
    public static class DelegateManager
    {
        /// <summary>
        /// A plain field: any code may replace it, and it is null until assigned.
        /// </summary>
        public static Action BackToTitle;
    }
}
