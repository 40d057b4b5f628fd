using Obmelia.PlayScene;

namespace Obmelia
{
    // A heroine listens to a talk when she is in the play scene
    public static partial class Vertex
    {
        public static partial class CharacterService
        {
            public partial class Service
            {
                public bool IsListening(CharacterID characterID)
                {
                    var manager = CharacterManager.Instance;
                    // A costume variant MS_X is looked up as X, so a heroine in costume still
                    // counts as present.
                    return manager != null && manager._characters != null && manager._characters.ContainsKey(Characters.CharacterIDFromCharacterID(characterID));
                }
            }
        }
    }
}
