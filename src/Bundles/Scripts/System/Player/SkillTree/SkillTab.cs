/*
 * Holds the label of one skill tree tab. Init stores the owning window and the tab ID, and
 * ApplyLocalizeData sets the label to the window's localized name for that ID.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class SkillTab : MonoBehaviour, IInitializable<SkillUI, SkillTabID>, ILocalizable
    {
        #region Types

        #endregion

        #region Variables

        [SerializeField] public Text _text;

        public SkillUI _skillUI;
        public SkillTabID _id;

        #endregion

        #region Public Methods

        public void Init(SkillUI skillUI, SkillTabID tabID)
        {
            _skillUI = skillUI;
            _id = tabID;
        }

        /// <summary>
        /// Has no await, so it finishes synchronously; _skillUI must already be set by Init.
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            _text.text = _skillUI.TabName(_id);
        }

        #endregion
    }
}
