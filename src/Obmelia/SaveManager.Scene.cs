using UnityEngine.SceneManagement;

namespace Obmelia
{
    public static partial class SaveManager
    {
        // the scene a save is made in (its name goes into the save's name)
        public static (string Name, int Handle) SceneModel => (SceneManager.GetActiveScene().name, SceneManager.GetActiveScene().handle);
    }
}
