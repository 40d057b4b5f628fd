using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The cast of the next scene: who stands where with which face (handed to the scenario as parameters)
    public class SceneEventData
    {
        public readonly List<CharacterID> Characters = new();
        public readonly Dictionary<int, CharacterEmotion> Emotions = new();
        public readonly Dictionary<int, CharacterPosition> Positions = new();

        public void SetCharacterIDs(params CharacterID[] characterIDs)
        {
            Characters.Clear();
            Characters.AddRange(characterIDs);
            Emotions.Clear();
            Positions.Clear();
        }

        public void SetEmo(int index, CharacterEmotion emotion) => Emotions[index] = emotion;

        public void SetPosition(int index, CharacterPosition position) => Positions[index] = position;
    }
}
