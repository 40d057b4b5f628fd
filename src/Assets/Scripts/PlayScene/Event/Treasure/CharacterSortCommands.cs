using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia;

namespace Dordezo
{
    // Who sits at the home's table; a heroine called away by an event leaves her seat
    public static class CharacterSortCommands
    {
        public static readonly HashSet<CharacterID> SeatedAtTable = new();

        public static UniTask RemoveSitAtTable(CharacterID characterID)
        {
            SeatedAtTable.Remove(characterID);
            return UniTask.CompletedTask;
        }
    }
}
