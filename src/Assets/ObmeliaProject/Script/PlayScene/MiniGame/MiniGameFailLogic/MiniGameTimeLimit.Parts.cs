using UnityEngine;

namespace Obmelia.PlayScene
{
    // The clock of the time limit: while the check is on (enabled by StartCheckFail), the time left runs down from the
    // limit and CheckFail is asked each frame; at zero it fails the mini-game
    public partial class MiniGameTimeLimit
    {
        public void OnEnable() => _value = _maxValue;

        public void Update()
        {
            _value = Mathf.Max(0f, _value - Time.deltaTime);
            CheckFail();
        }
    }
}
