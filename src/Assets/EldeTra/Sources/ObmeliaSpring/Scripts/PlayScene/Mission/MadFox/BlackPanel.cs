using UnityEngine;

namespace Obmelia.PlayScene.MadFox
{
    // The black screen panel the story scenes fade through
    public class BlackPanel : MonoBehaviour
    {
    }
}
