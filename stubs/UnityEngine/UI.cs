// Stand-in for Unity's engine (UI: RectTransform, Canvas, CanvasGroup, CanvasRenderer; UnityEngine.UI:
// Graphic, Image, Text, Selectable, Button): not Unity's code, written from the game's calls.
// The UI keeps state only: nothing is laid out or drawn. A tap on a button is button.onClick.Invoke().
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>A transform with a rectangle. anchoredPosition is the pivot's offset from the anchor
    /// point in the parent's rectangle, kept in step with localPosition.</summary>
    public class RectTransform : Transform, ICloneHook
    {
        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f), anchorMaxValue = new Vector2(0.5f, 0.5f);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        Vector2 size = new Vector2(100f, 100f);

        public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; } }

        /// <summary>The size beyond the anchors' span. A root canvas that is not in world space is
        /// sized to the screen, as the canvas drives it.</summary>
        public Vector2 sizeDelta
        {
            get
            {
                Canvas canvas = gameObject != null ? gameObject.GetComponent<Canvas>() : null;
                if (canvas != null && canvas.renderMode != RenderMode.WorldSpace && !(parent is RectTransform))
                    return new Vector2(Screen.width, Screen.height);
                return size;
            }
            set { size = value; }
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y) - AnchorPoint(); }
            set { Vector2 a = AnchorPoint(); localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 span = anchorMaxValue - anchorMinValue, ps = ParentSize();
                Vector2 s = sizeDelta + new Vector2(span.x * ps.x, span.y * ps.y);
                return new Rect(-pivotValue.x * s.x, -pivotValue.y * s.y, s.x, s.y);
            }
        }

        Vector2 ParentSize()
        {
            var p = parent as RectTransform;
            if (p == null) return Vector2.zero;
            Rect r = p.rect;
            return new Vector2(r.width, r.height);
        }

        /// <summary>Where the anchor point lies in the parent's space (from the parent's pivot).</summary>
        Vector2 AnchorPoint()
        {
            var p = parent as RectTransform;
            if (p == null) return Vector2.zero;
            Rect r = p.rect;
            Vector2 anchor = new Vector2(Mathf.Lerp(anchorMinValue.x, anchorMaxValue.x, pivotValue.x), Mathf.Lerp(anchorMinValue.y, anchorMaxValue.y, pivotValue.y));
            return new Vector2(r.x + anchor.x * r.width, r.y + anchor.y * r.height);
        }

        void ICloneHook.AfterClone(Component source)
        {
            var s = (RectTransform)source;
            anchorMinValue = s.anchorMinValue; anchorMaxValue = s.anchorMaxValue; pivotValue = s.pivotValue; size = s.size;
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
    }

    /// <summary>Fades and blocks the UI below it; read by the host's Engine.Click.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    /// <summary>Holds the colour a graphic is shown with (its colour times any cross-fade).</summary>
    public class CanvasRenderer : Component
    {
        Color shown = Color.white;
        public Color GetColor() { return shown; }
        public void SetColor(Color color) { shown = color; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        Color fadeFrom, fadeTo;
        float fadeTime, fadeDuration = -1f;
        bool fadeUnscaled, fadeAlpha;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        /// <summary>Fades the shown colour (the canvas renderer's, not <see cref="color"/>) to the target
        /// over the given time; useAlpha says whether the alpha fades too.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CanvasRenderer cr = canvasRenderer;
            fadeFrom = cr.GetColor();
            fadeTo = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, fadeFrom.a);
            fadeUnscaled = ignoreTimeScale;
            fadeAlpha = useAlpha;
            fadeTime = 0f;
            fadeDuration = duration;
            if (duration <= 0f) { cr.SetColor(fadeTo); fadeDuration = -1f; }
        }

        internal override void EngineUpdate(float dt)
        {
            if (fadeDuration < 0f) return;
            fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : dt;
            float t = Mathf.Clamp01(fadeTime / fadeDuration);
            canvasRenderer.SetColor(Color.Lerp(fadeFrom, fadeTo, t));
            if (t >= 1f) fadeDuration = -1f;
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>Kept between 0 and 1, as the image clamps it.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>Interactable itself and not shut off by a CanvasGroup above it.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        /// <summary>The click event; invoking it (a tap) first makes the button the selected object.</summary>
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
            internal Button owner;
            public new void Invoke()
            {
                if (owner != null) EventSystem.current.SetSelectedGameObject(owner.gameObject);
                base.Invoke();
            }
        }

        [SerializeField] ButtonClickedEvent m_OnClick;

        public Button() { m_OnClick = new ButtonClickedEvent { owner = this }; }

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; if (value != null) value.owner = this; }
        }
    }
}
