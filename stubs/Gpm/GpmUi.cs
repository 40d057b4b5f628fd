// Stand-in for NHN GPM UI tabs (namespace Gpm.Ui): a tab controller that selects one tab, shows its page and notifies it.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Gpm.Ui
{
    public interface ITabPage
    {
        void Notify(Tab tab);
    }

    public class Tab : MonoBehaviour, IPointerClickHandler
    {
        public TabController controller;
        public GameObject page;
        public bool IsSelected => controller && controller.SelectedTab == this;
        public void OnPointerClick(PointerEventData eventData) => GetController()?.Select(this);
        TabController GetController() => controller ? controller : controller = GetComponentInParent<TabController>();
    }

    // A timed step of the tab switch, added into the caller's sequence.
    [System.Serializable]
    public class TabAnimation
    {
        public float duration = 0.1f;
        public void AddToSequence(Sequence sequence) => sequence.AppendInterval(duration);
    }

    public class TabController : MonoBehaviour
    {
        public class TabEvent : UnityEvent<Tab> { }

        public List<Tab> tabs = new();
        public TabEvent onSelectTab = new();
        public TabAnimation _beginAnimation = new(), _endAnimation = new();
        public float _playDuration = 0.1f;

        public int Index { get; private set; }
        public Tab SelectedTab { get; private set; }
        public Tween _playAnimation => DOTween.Sequence().AppendInterval(_playDuration);

        public List<Tab> Tabs
        {
            get
            {
                if (tabs.Count == 0) tabs.AddRange(GetComponentsInChildren<Tab>(true));
                foreach (var t in tabs) t.controller = this;
                return tabs;
            }
        }

        public void OpenTab(string tabName, object data) { foreach (var t in Tabs) if (t.name == tabName) { Select(t); return; } }

        public void Select(Tab tab)
        {
            int index = Tabs.IndexOf(tab);
            if (index < 0) return;
            foreach (var t in tabs) if (t != tab && t.page) t.page.SetActive(false);
            Index = index;
            SelectedTab = tab;
            if (tab.page)
            {
                tab.page.SetActive(true);
                foreach (var p in tab.page.GetComponents<ITabPage>()) p.Notify(tab);
            }
            onSelectTab.Invoke(tab);
        }
    }
}
