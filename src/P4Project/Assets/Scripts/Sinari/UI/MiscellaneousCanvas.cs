using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Sinari.UI
{
    // The canvas of the stories' small windows: the numbered lines and the yes-or-no warning
    public class MiscellaneousCanvas : MonoBehaviour
    {
        public static MiscellaneousCanvas Instance { get; private set; }

        [SerializeField] public string _warningText = "あさみにつきあってビールを飲む？";

        public readonly SinariDialog Dialog = new();
        public readonly WarningDialog WarningDialog = new();

        void Awake() => Instance = this;

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        // The window of the given kind (the balloon over a figure plays its numbered lines like the dialog)
        public SinariDialog GetPanel(SinariEnums.UIID id) => Dialog;

        public void CreateWarningDialog(bool defaultYes) => WarningDialog.Open(_warningText, defaultYes).Forget();
    }
}
