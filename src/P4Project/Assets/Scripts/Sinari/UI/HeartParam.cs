using System;
using Obmelia;

namespace Sinari.UI
{
    // A heroine's favour in hearts of 100: Value is the favour kept in her character data
    public class HeartParam
    {
        public const int HeartSize = 100;
        readonly CharacterID _id;

        public HeartParam(CharacterID id) => _id = id;

        public int Value
        {
            get => DataRepositoryManager.Instance?.GetCharacterData(_id)?.Affection ?? 0;
            set
            {
                var data = DataRepositoryManager.Instance?.GetCharacterData(_id);
                if (data == null) return;
                data.Affection = value;
                DataRepositoryManager.Instance.UpdateCharacterData(data);
            }
        }

        // The favour counted up to the given number of hearts
        public int GetValue(int hearts) => Math.Min(Value, hearts * HeartSize);
    }
}
