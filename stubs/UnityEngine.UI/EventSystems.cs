// Stand-in for UnityEngine.EventSystems: event data, handler interfaces, ExecuteEvents, EventSystem; host side PointerInput.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
        public EventSystem eventSystem { get; }
        public bool used { get; private set; }
        public void Use() => used = true;
        public void Reset() => used = false;
        public GameObject selectedObject
        {
            get => eventSystem != null ? eventSystem.currentSelectedGameObject : null;
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId { get; set; } = -1;
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerClick { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance, index;
        public int depth, sortingLayer, sortingOrder;
        public Vector3 worldPosition, worldNormal;
        public Vector2 screenPosition;
        public bool isValid => module != null && gameObject != null;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, d) => h.OnInitializePotentialDrag((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);
        public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop((PointerEventData)d);
        public static EventFunction<IScrollHandler> scrollHandler { get; } = (h, d) => h.OnScroll((PointerEventData)d);
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);
        public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);

        // Handlers of kind T on an active object: enabled behaviours only (plain components always)
        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (var c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
            return list;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = Handlers<T>(target);
            // Handlers run in turn and nothing catches their exceptions, so one that throws stops
            // the rest and the exception reaches the caller; Unity's ExecuteEvents.Execute catches
            // and logs each handler's exception and goes on to the next.
            foreach (var h in handlers) functor(h, eventData);
            return handlers.Count > 0;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            return null;
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        /// <summary>
        /// In Unity this property is abstract and each raycaster supplies its own camera; here any
        /// raycaster that does not override it reports Camera.main.
        /// </summary>
        public virtual Camera eventCamera => Camera.main;
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    // Physics raycasts hit nothing headless (Physics2D reports no hits)
    public class PhysicsRaycaster : BaseRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    public class Physics2DRaycaster : PhysicsRaycaster { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        GameObject _selected;
        bool _selecting;

        // Created lazily when nothing created one
        public static EventSystem current
        {
            get
            {
                // Unlike Unity, whose current stays null while no EventSystem is enabled, reading
                // it here can add a new EventSystem object to the scene, so callers do not get
                // null from it.
                if (_current == null) _current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
                return _current;
            }
            set => _current = value;
        }

        void OnEnable() { if (_current == null) _current = this; }
        void OnDisable() { if (_current == this) _current = null; }

        public GameObject currentSelectedGameObject => _selected;
        public bool alreadySelecting => _selecting;

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A nested call made while select or deselect handlers are running is dropped silently
            // here; Unity logs an error for it before returning.
            if (_selecting || selected == _selected) return;
            _selecting = true;
            ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.deselectHandler);
            _selected = selected;
            ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.selectHandler);
            _selecting = false;
        }

        // True while PointerInput has the pointer over an active object
        public bool IsPointerOverGameObject() => PointerInput.Over != null;
        /// <summary>
        /// The pointerId is ignored, so every id reports on the one simulated pointer; Unity asks
        /// the input module about the pointer with that id.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Results stay in the order the raycasters are found and append them; Unity sorts them
            // afterwards so the nearest or topmost hit comes first.
            foreach (var r in FindObjectsOfType<BaseRaycaster>())
                if (r.isActiveAndEnabled) r.Raycast(eventData, raycastResults);
        }
    }

    // Host side: the pointer of the headless player. Events go to the named object as Unity's input module sends them.
    public static class PointerInput
    {
        static PointerEventData _data;
        static PointerEventData Data => _data != null && _data.eventSystem == EventSystem.current ? _data : _data = new PointerEventData(EventSystem.current);

        static PointerInput() => FrameLoop.Resetting += () => _data = null;

        public static GameObject Over => _data != null && _data.pointerEnter != null && _data.pointerEnter.activeInHierarchy ? _data.pointerEnter : null;

        // Screen point of an object: UI under an overlay canvas is in screen units, world objects go through the camera
        public static Vector2 ScreenPoint(GameObject go)
        {
            var canvas = go.GetComponentInParent<Canvas>();
            var cam = canvas == null ? Camera.main : canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
            var p = go.transform.position;
            return cam == null ? p : cam.WorldToScreenPoint(p);
        }

        // Can a pointer reach the object: active, no CanvasGroup blocking raycasts, its raycaster (if any) enabled
        public static bool CanReach(GameObject go)
        {
            if (go == null || !go.activeInHierarchy || !GroupsAllow(go, false)) return false;
            var canvas = go.GetComponentInParent<Canvas>();
            // a raycast-target graphic stretched over the screen on a canvas sorted above takes the pointer first (as Unity's raycast)
            foreach (var g in Object.FindObjectsOfType<Graphic>())
                if (g.raycastTarget && g.isActiveAndEnabled && g.rectTransform.anchorMin == Vector2.zero && g.rectTransform.anchorMax == Vector2.one
                    && g.canvas is Canvas over && over != canvas && (canvas == null || over.sortingOrder > canvas.sortingOrder)
                    && over.GetComponent<GraphicRaycaster>() is { isActiveAndEnabled: true } && GroupsAllow(g.gameObject, false)) return false;
            // Only graphics anchored to stretch over the whole screen count as blockers on a
            // higher canvas; Unity hit-tests every raycast-target graphic under the point, so a
            // smaller graphic overlapping the object on a higher-sorted canvas blocks the pointer
            // there but not here.
            if (canvas != null)
            {
                var gr = canvas.GetComponent<GraphicRaycaster>();
                return gr == null || gr.isActiveAndEnabled;
            }
            var world = Object.FindObjectsOfType<PhysicsRaycaster>();
            if (world.Length == 0) return true;
            foreach (var r in world) if (r.isActiveAndEnabled) return true;
            return false;
        }

        // CanvasGroups up the chain (until one ignoring its parents) allow raycasts / interaction
        public static bool GroupsAllow(GameObject go, bool interaction)
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!(interaction ? g.interactable : g.blocksRaycasts)) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }

        static void MoveTo(GameObject go)
        {
            var d = Data;
            if (go != null)
            {
                var p = ScreenPoint(go);
                d.delta = p - d.position;
                d.position = p;
                Input.SetMouse(p);
                d.pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = p, worldPosition = go.transform.position };
            }
            if (d.pointerEnter == go) return;
            // exit the old chain up to the common ancestor, then enter the new one (deepest first, as Unity)
            var newChain = new List<GameObject>();
            for (var t = go != null ? go.transform : null; t != null; t = t.parent) newChain.Add(t.gameObject);
            for (int i = 0; i < d.hovered.Count; i++)
                if (!newChain.Contains(d.hovered[i])) { ExecuteEvents.Execute(d.hovered[i], d, ExecuteEvents.pointerExitHandler); d.hovered.RemoveAt(i--); }
            d.hovered.RemoveAll(h => h == null);
            d.pointerEnter = go;
            foreach (var g in newChain)
                if (!d.hovered.Contains(g)) { ExecuteEvents.Execute(g, d, ExecuteEvents.pointerEnterHandler); d.hovered.Add(g); }
        }

        public static bool Hover(GameObject go)
        {
            if (!CanReach(go)) return false;
            MoveTo(go);
            return true;
        }

        // The pointer leaves the object (and its children); it stays over the parent if that was hovered
        public static void Exit(GameObject go)
        {
            var d = Data;
            if (go == null || !d.hovered.Contains(go)) return;
            var parent = go.transform.parent;
            MoveTo(parent != null && d.hovered.Contains(parent.gameObject) ? parent.gameObject : null);
        }

        static void Press(GameObject go, PointerEventData d)
        {
            d.button = PointerEventData.InputButton.Left;
            d.eligibleForClick = true;
            d.delta = Vector2.zero;
            d.dragging = false;
            d.pressPosition = d.position;
            d.pointerPressRaycast = d.pointerCurrentRaycast;
            var selectable = ExecuteEvents.GetEventHandler<ISelectHandler>(go);
            if (selectable != d.eventSystem.currentSelectedGameObject) d.eventSystem.SetSelectedGameObject(null, d);
            var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            var pressed = ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler) ?? click;
            float now = Time.unscaledTime;
            d.clickCount = pressed == d.pointerPress && now - d.clickTime < 0.3f ? d.clickCount + 1 : 1;
            d.clickTime = now;
            d.pointerPress = pressed;
            d.rawPointerPress = go;
            d.pointerClick = click;
            d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (d.pointerDrag != null) ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.initializePotentialDrag);
        }

        static void Release(GameObject over, PointerEventData d)
        {
            ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
            var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (d.pointerClick != null && d.pointerClick == click && d.eligibleForClick)
                ExecuteEvents.Execute(d.pointerClick, d, ExecuteEvents.pointerClickHandler);
            if (d.pointerDrag != null && d.dragging)
            {
                ExecuteEvents.ExecuteHierarchy(over, d, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
            }
            d.eligibleForClick = false;
            d.pointerPress = d.rawPointerPress = d.pointerClick = d.pointerDrag = null;
            d.dragging = false;
        }

        // enter -> down -> up -> click; false if the pointer cannot reach the object
        public static bool Click(GameObject go)
        {
            if (!CanReach(go)) return false;
            MoveTo(go);
            var d = Data;
            Press(go, d);
            Release(go, d);
            return true;
        }

        // press on `from`, drag in steps to `to`, release there: initialize -> begin -> drag... -> drop -> end
        public static bool Drag(GameObject from, GameObject to, int steps = 5)
        {
            if (!CanReach(from) || to == null) return false;
            MoveTo(from);
            var d = Data;
            Press(from, d);
            Vector2 a = d.position, b = ScreenPoint(to);
            for (int i = 1; i <= steps; i++)
            {
                var p = Vector2.Lerp(a, b, (float)i / steps);
                d.delta = p - d.position;
                d.position = p;
                Input.SetMouse(p);
                if (d.pointerDrag == null) continue;
                // Dragging begins on the first step whether or not the pointer moved. With the
                // default steps = 5, even when from and to share a screen point, begin-drag and
                // five drag events still fire. Unity's input module waits until the pointer has
                // moved past the EventSystem's drag threshold before it begins a drag.
                if (!d.dragging)
                {
                    ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
                    d.dragging = true;
                }
                if (d.pointerPress != d.pointerDrag)
                {
                    ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
                    d.eligibleForClick = false;
                    d.pointerPress = d.rawPointerPress = null;
                }
                ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
            }
            var over = CanReach(to) ? to : null;
            MoveTo(over);
            d.position = b;
            Release(over, d);
            return true;
        }
    }
}
