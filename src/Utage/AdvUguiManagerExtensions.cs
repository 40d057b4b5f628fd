using System.Collections.Generic;

namespace Utage
{
    // Game-side lookups over the Utage UI: bubble windows by label, masked graphics of the primary layer.
    public static class AdvUguiManagerExtensions
    {
        /// <summary>
        /// A null label, an unknown label, or a window of another type all give null.
        /// </summary>
        public static AdvUguiBubbleMessageWindow GetBubbleMessageWindow(this AdvUguiManager ui, string label) =>
            label != null && ui.BubbleMessageWindows.TryGetValue(label, out var w) ? w as AdvUguiBubbleMessageWindow : null;

        extension(AdvUguiManager ui)
        {
            // Builds a new AdvLayerEvent on each access, so Graphics is collected again on every
            // read.
            public AdvLayerEvent _primaryLayerEvent => new AdvLayerEvent(ui);
        }
    }

    // The active masked graphics under the engine and its UI
    public class AdvLayerEvent
    {
        readonly AdvUguiManager _ui;

        public AdvLayerEvent(AdvUguiManager ui) => _ui = ui;

        public List<AdvMaskedGraphicObject> Graphics
        {
            get
            {
                // Takes graphics from the UI first, then adds the engine's own, skipping
                // duplicates. Inactive objects are left out.
                var list = new List<AdvMaskedGraphicObject>(_ui.GetComponentsInChildren<AdvMaskedGraphicObject>());
                // Without an engine, only the UI's graphics are returned.
                if (_ui.Engine)
                    foreach (var g in _ui.Engine.GetComponentsInChildren<AdvMaskedGraphicObject>())
                        if (!list.Contains(g)) list.Add(g);
                return list;
            }
        }
    }
}
