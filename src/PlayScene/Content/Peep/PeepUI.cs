/*
 * Closable panel for a peep content: Init stores the peep the panel belongs to, and a close
 * request starts the close animation without awaiting it.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Content.Peep;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class PeepUI : ClosableUI, IInitializable<PeepBase>
    {
        [SerializeField]
        public Button _exitButton = default;

        public PeepBase _peep = default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(PeepBase peep)
        {
            _peep = peep;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCloseRequest()
        {
            // Forget lets the close run on while this method returns at once.
            CloseUI().Forget();
        }
    }
}
