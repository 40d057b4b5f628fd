// Stand-in for UnityEngine.UI (graphics, layout, canvas helpers): headless state holders.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        public virtual Material materialForRendering => material;
        /// <summary>
        /// Returns null in this stub, while Unity's base Graphic returns its shared white texture.
        /// </summary>
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
        public Canvas canvas => GetComponentInParent<Canvas>();
        /// <summary>
        /// These dirty calls do nothing here because there is no mesh or material rebuild, while in
        /// Unity they queue the graphic for the canvas update.
        /// </summary>
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }

        // Alpha fades over frame time (unscaled when ignoreTimeScale)
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity tweens the CanvasRenderer alpha and leaves color alone, but this fade writes
            // color.a itself. A new call here does not stop a fade that is already running, so two
            // fades can overlap.
            if (duration <= 0f || !isActiveAndEnabled) { SetAlpha(alpha); return; }
            StartCoroutine(Fade(alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(float alpha, float duration, bool unscaled)
        {
            float from = color.a, t = 0f;
            while (t < duration)
            {
                t += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                SetAlpha(Mathf.Lerp(from, alpha, t / duration));
                yield return null;
            }
        }

        void SetAlpha(float a) { var c = color; c.a = a; color = c; }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        Sprite _override;
        float _fill = 1f;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => _override != null ? _override : sprite; set => _override = value; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
        public bool preserveAspect { get; set; }
        public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : null;
        public override void SetNativeSize() { if (overrideSprite != null) rectTransform.sizeDelta = overrideSprite.rect.size; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public override Texture mainTexture => texture;
    }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class RectMask2D : UIBehaviour
    {
        public Vector4 padding { get; set; }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float matchWidthOrHeight { get; set; }
    }

    // Hits the active raycast-target graphics of its canvas whose screen rect holds the point, topmost first.
    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera { get { var c = GetComponent<Canvas>(); return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera; } }

        /// <summary>
        /// Unity tests the rectangle through RectTransformUtility, checks blocking objects and
        /// sorts by render depth. This stub builds an axis-aligned box from position, rect and
        /// lossyScale, so rotation is ignored, and it uses hierarchy order as depth, which reports
        /// a later child first. For example, if children A and then B are both under the point, B
        /// gets index 0 and A gets index 1 when the list starts empty.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null) return;
            var cam = eventCamera;
            var hits = new List<RaycastResult>();
            foreach (var g in GetComponentsInChildren<Graphic>())
            {
                if (!g.isActiveAndEnabled || !g.raycastTarget || g.canvas != canvas || !PointerInput.GroupsAllow(g.gameObject, false)) continue;
                var rt = g.rectTransform;
                var r = rt.rect;
                Vector3 s = rt.lossyScale, p = rt.position;
                Vector2 min = new Vector2(p.x + r.xMin * s.x, p.y + r.yMin * s.y), max = new Vector2(p.x + r.xMax * s.x, p.y + r.yMax * s.y);
                if (cam != null) { min = cam.WorldToScreenPoint(min); max = cam.WorldToScreenPoint(max); }
                var q = eventData.position;
                if (q.x < Mathf.Min(min.x, max.x) || q.x > Mathf.Max(min.x, max.x) || q.y < Mathf.Min(min.y, max.y) || q.y > Mathf.Max(min.y, max.y)) continue;
                hits.Add(new RaycastResult { gameObject = g.gameObject, module = this, depth = hits.Count, sortingOrder = canvas.sortingOrder, screenPosition = q, worldPosition = p });
            }
            hits.Reverse();
            for (int i = 0; i < hits.Count; i++) { var h = hits[i]; h.index = resultAppendList.Count; resultAppendList.Add(h); }
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public TextAnchor childAlignment { get; set; }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }

    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
        public float flexibleWidth { get; set; } = -1f;
        public float flexibleHeight { get; set; } = -1f;
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }

    // No layout pass headless: rebuild requests are accepted and do nothing
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}
