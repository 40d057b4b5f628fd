/*
 * Shows one mission condition row: Init turns on either the done panel or the normal panel, never
 * both, and passes data.Text as the localization key argument for every text in _texts.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public struct MissionConditionData
    {
        public string Text;
        public bool   IsDone;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MissionConditionData(string text, bool isDone)
        {
            Text   = text;
            IsDone = isDone;
        }
    }

    public partial class MissionConditionItem : MonoBehaviour, IInitializable<MissionConditionData>
    {
        [SerializeField] public GameObject _normalPanel;
        [SerializeField] public GameObject _donePanel;

        [SerializeField, Space]
        public Text[] _texts;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(MissionConditionData data)
        {
            _normalPanel.SetActive(!data.IsDone);
            _donePanel  .SetActive(data.IsDone);

            // Each localization call is fired and forgotten, so Init returns before the texts are
            // actually set.
            foreach (var text in _texts)
                Localize.SetTextAsync(text, data.Text).Forget();
        }
    }
}
