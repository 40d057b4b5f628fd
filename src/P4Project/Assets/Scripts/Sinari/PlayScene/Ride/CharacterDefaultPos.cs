using System;
using Sinari.UI;

namespace Obmelia.PlayScene.Ride
{
    // Where a character stands by default in a sector; an event may send it to another spot (RewriteTargetSpot)
    [Serializable]
    public class CharacterDefaultPos
    {
        public CharacterID TargetCharacter;
        public EventSpot TargetSpot;
        public EventSpot RewriteTargetSpot;
        public bool HasChange = true;
    }
}
