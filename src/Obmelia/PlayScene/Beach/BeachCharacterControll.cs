using UnityEngine;

namespace Obmelia.PlayScene.Beach
{
    // The player's walking on the beach; the keys are ignored while a cutscene holds them
    public class BeachCharacterControll : MonoBehaviour
    {
        public bool IsKeyDisable;
        public float Speed = 3f;

        public void Update()
        {
            if (IsKeyDisable) return;
            // Holding both arrows cancels out to 0.
            var x = (Input.GetKey(KeyCode.RightArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            // Scaled by deltaTime, so Speed is in units per second.
            transform.position += new Vector3(x * Speed * Time.deltaTime, 0f, 0f);
        }
    }
}
