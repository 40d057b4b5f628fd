using System;
using SH.Data;

namespace SH.UI
{
    // The screen the player moves around in: a click on a lit object is handed to the interaction set by the event
    public class MovingScreen
    {
        public bool IsInteractionDone;
        public UISoundType SoundType;
        public Action<SectorHighlightableID> _interaction;

        public void SetInteraction(UISoundType soundType) => SoundType = soundType;

        public void SetInteraction(Action<SectorHighlightableID> interaction)
        {
            IsInteractionDone = false;
            _interaction = interaction;
        }

        public void Interact(SectorHighlightableID id) => _interaction?.Invoke(id);
    }
}
