using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class SkillUI
    {
        public const string UIName = nameof(SkillUI);

        public SkillTabID _currentTab;

        public void ShowUI()
        {
            gameObject.SetActive(true);
            OpenUI().Forget();
            SelectTab(_currentTab);
        }

        public UniTask ShowAsync()
        {
            ShowUI();
            return _sequence.AsyncWaitForCompletion();
        }

        public void HideUI() => CloseUI().Forget();

        public void Hide() => gameObject.SetActive(false);

        // Shows the tree of the tab and the info of its selected slot
        public void SelectTab(SkillTabID tabID)
        {
            _currentTab = tabID;
            _skillTreePanel.ShowTree(tabID);
            var tree = _skillTreePanel._skillTrees[tabID];
            if (tree._selectSlot != null) ShowInfo(tree._selectSlot);
        }

        // Learns the skill of the shown slot and updates the tree, the info and the gold
        public bool LearnSelectedSkill()
        {
            var tree = _skillTreePanel._skillTrees[_currentTab];
            var slot = tree._selectSlot;
            if (slot == null || !tree.CanLearn(slot) || !SkillManager.Instance.Learn(slot.SkillID))
                return false;
            tree.Refresh();
            tree.SelectSlot(slot);
            ShowInfo(slot);
            OnGoldChanged(new CostAmountModifyData(CurrencyType.Gold, -SkillDataLoader.Data.ID2Data[slot.SkillID].NeedPrice));
            return true;
        }
    }

    public partial class SkillTreePanel
    {
        public void ShowTree(SkillTabID tabID)
        {
            foreach (var pair in _skillTrees) pair.Value.gameObject.SetActive(pair.Key == tabID);
        }
    }

    public partial class SkillSlot
    {
        public void OnClick()
        {
            _skillTree.SelectSlot(this);
            _skillTree._skillUI.ShowInfo(this);
        }
    }

    public partial class SkillInfoPanel
    {
        public void OnLearnButtonClick() => _skillUI.LearnSelectedSkill();
    }

    // A tab of the skill window
    public class TabButton : MonoBehaviour
    {
        [SerializeField] public SkillTabID _skillTabID;
        [SerializeField] public SkillUI _skillUI;

        public void OnClick() => _skillUI.SelectTab(_skillTabID);
    }

    // One step of the slider that shows how many skills of a tree are learned
    public class SkillTreeSliderGrid : MonoBehaviour
    {
        [SerializeField] public Image _fillImage;
    }
}
