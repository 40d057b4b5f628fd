using System;
using System.Linq;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission.Branch
{
    // A mission's branch: the heroine named by the pattern takes that pattern (pose and request) in her save data
    public class Branch
    {
        public readonly CharacterPatternID PatternID;

        public Branch(CharacterPatternID patternID) => PatternID = patternID;

        public UniTask Play()
        {
            var name = PatternID.ToString();
            var character = Enum.GetValues<CharacterID>().FirstOrDefault(c => c != default && name.StartsWith(c.ToString()));
            if (character == default) return UniTask.CompletedTask;
            var dto = DataRepositoryManager.Instance.GetCharacterData(character);
            dto.CharacterPatternID = PatternID;
            DataRepositoryManager.Instance.UpdateCharacterData(dto);
            return UniTask.CompletedTask;
        }
    }
}
