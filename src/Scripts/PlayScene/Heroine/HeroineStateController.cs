namespace Obmelia.PlayScene
{
    // A heroine's state components (her HeroineAction ...), kept on her character object
    public class HeroineStateController
    {
        public readonly Character _character;

        public HeroineStateController(Character character) => _character = character;

        public T GetCurrentComponent<T>() where T : UnityEngine.Component =>
            _character.TryGetComponent<T>(out var component) ? component : _character.gameObject.AddComponent<T>();

        // A change asked by name (MaxVitality: raise the max by the value; ResetMaxVitality), applied once the condition holds
        public async void RequestModifyState(Cysharp.Threading.Tasks.UniTask<bool> condition, object change, HeroineState state)
        {
            if (!await condition) return;
            var action = GetCurrentComponent<HeroineAction>();
            foreach (var property in change.GetType().GetProperties())
                if (property.Name == "MaxVitality") action.IncreaseMaxVitality((int)property.GetValue(change));
                else if (property.Name == "ResetMaxVitality") action.ResetMaxVitality();
        }
    }
}
