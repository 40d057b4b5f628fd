using System.Collections.Generic;
using UnityEngine;

namespace Obmelia
{
    // UI names for UIManager.GetUI
    public enum UIName { UIRecord }

    // The history of opened UI panels (cleared when going back to the title).
    public class UIRecord : MonoBehaviour
    {
        /// <summary>
        /// The list is readonly and never replaced, so references to it stay valid after
        /// ClearUIRecord.
        /// </summary>
        public readonly List<string> _records = new();

        public void ClearUIRecord() => _records.Clear();
    }
}
