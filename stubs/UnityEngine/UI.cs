// Stand-in for Unity's uGUI (UnityEngine.UI): plain, the graphics keep their values and draw nothing; a
// graphic's vertices are built (its rect's quad, through its mesh effects) as the canvas would build them.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return this == null; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        protected override void OnEnable() { current = this; }
        protected override void OnDisable() { if (current == this) current = null; }
        /// <summary>
        /// Only stores the object, unlike Unity, which sends OnDeselect to the old selection and
        /// OnSelect to the new one, so Selectable.selected stays false after Select here.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (currentSelectedGameObject == selected) return;
            currentSelectedGameObject = selected;
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored here, while Unity keeps it on the event data.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { }

    // The component a scene wires pointer events with: each entry calls its listeners for its event.
    public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [System.Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        [System.Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();
        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        void Execute(EventTriggerType id, BaseEventData eventData) { foreach (var e in triggers) if (e.eventID == id) e.callback.Invoke(eventData); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
        public virtual void SetNativeSize() { }
        public virtual void SetVerticesDirty() { verticesDirty = true; }

        // The canvas's rebuild of a dirty (or resized) graphic: its rect as one quad (an Image's simple mesh;
        // a Text's glyphs are not laid out), then each enabled mesh effect on the object changes it.
        bool verticesDirty = true;
        Rect builtRect;
        internal readonly Mesh canvasMesh = new Mesh();
        internal void Rebuild()
        {
            var r = rectTransform.rect;
            if (!verticesDirty && r == builtRect) return;
            verticesDirty = false;
            builtRect = r;
            using (var vh = new VertexHelper())
            {
                vh.AddVert(new Vector3(r.xMin, r.yMin), color, new Vector4(0, 0));
                vh.AddVert(new Vector3(r.xMin, r.yMax), color, new Vector4(0, 1));
                vh.AddVert(new Vector3(r.xMax, r.yMax), color, new Vector4(1, 1));
                vh.AddVert(new Vector3(r.xMax, r.yMin), color, new Vector4(1, 0));
                vh.AddTriangle(0, 1, 2);
                vh.AddTriangle(2, 3, 0);
                foreach (var m in GetComponents<IMeshModifier>())
                    if (!(m is Behaviour b) || b.enabled) m.ModifyMesh(vh);
                vh.FillMesh(canvasMesh);
            }
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field here: values outside 0..1 are kept and the built quad ignores it, unlike
        /// Unity, which clamps fillAmount to 0..1 and uses it to cut filled images.
        /// </summary>
        public float fillAmount = 1f;
        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}

namespace UnityEngine.UI
{
    [System.Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        /// <summary>
        /// Every tint is white here, unlike Unity's default block, which greys the highlighted,
        /// pressed, selected and disabled states; nothing in this stub applies these colors to
        /// targetGraphic.
        /// </summary>
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, selectedColor = Color.white, disabledColor = Color.white, colorMultiplier = 1f, fadeDuration = 0.1f };
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool selected { get; private set; }
        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }
        public virtual void OnSelect(BaseEventData eventData) { selected = true; }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Button : Selectable
    {
        [System.Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine
{
    public class Font : Object { }
    public class Canvas : Behaviour { public Camera worldCamera; }
}

namespace UnityEngine.UI
{
    // The vertex lists a Graphic builds and mesh effects change; plain: nothing is drawn.
    public class VertexHelper : System.IDisposable
    {
        static readonly Vector3 defaultNormal = Vector3.back;
        static readonly Vector4 defaultTangent = new Vector4(1f, 0f, 0f, -1f);
        List<Vector3> positions = new List<Vector3>(), normals = new List<Vector3>();
        List<Color32> colors = new List<Color32>();
        List<Vector4> uv0s = new List<Vector4>(), uv1s = new List<Vector4>(), tangents = new List<Vector4>();
        List<int> indices = new List<int>();

        public VertexHelper() { }
        public VertexHelper(Mesh m)
        {
            positions.AddRange(m.vertices);
            var c = m.colors32; var uv = m.uv; var n = m.normals; var t = m.tangents;
            for (int i = 0; i < positions.Count; i++)
            {
                colors.Add(i < c.Length ? c[i] : new Color32(255, 255, 255, 255));
                uv0s.Add(i < uv.Length ? (Vector4)uv[i] : Vector4.zero);
                // The second UV set starts at zero whatever the mesh holds, and FillMesh below
                // drops it and the z and w of the first set, unlike Unity, which carries both sets
                // through as four-component UVs.
                uv1s.Add(Vector4.zero);
                normals.Add(i < n.Length ? n[i] : defaultNormal);
                tangents.Add(i < t.Length ? t[i] : defaultTangent);
            }
            indices.AddRange(m.triangles);
        }

        public void Clear()
        {
            positions.Clear(); normals.Clear(); colors.Clear(); uv0s.Clear(); uv1s.Clear(); tangents.Clear(); indices.Clear();
        }
        public void Dispose() { Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex.position = positions[i]; vertex.color = colors[i]; vertex.uv0 = uv0s[i]; vertex.uv1 = uv1s[i];
            vertex.normal = normals[i]; vertex.tangent = tangents[i];
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector3 normal, Vector4 tangent)
        {
            positions.Add(position); colors.Add(color); uv0s.Add(uv0); uv1s.Add(uv1); normals.Add(normal); tangents.Add(tangent);
        }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0) { AddVert(position, color, uv0, Vector4.zero, defaultNormal, defaultTangent); }
        public void AddVert(UIVertex v) { AddVert(v.position, v.color, v.uv0, v.uv1, v.normal, v.tangent); }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }

        // As in Unity, the stream replaces what the helper held: one vertex per stream entry, indexed in order.
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            Clear();
            for (int i = 0; i < verts.Count; i++) { AddVert(verts[i]); indices.Add(i); }
        }

        // Gives back the triangle stream: one vertex per index.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (var i in indices)
            {
                var v = new UIVertex();
                PopulateUIVertex(ref v, i);
                stream.Add(v);
            }
        }

        public void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            if (positions.Count >= 65000) throw new System.ArgumentException("Mesh can not have more than 65000 vertices");
            mesh.vertices = positions.ToArray();
            mesh.colors32 = colors.ToArray();
            mesh.uv = uv0s.ConvertAll(u => (Vector2)u).ToArray();
            mesh.normals = normals.ToArray();
            mesh.tangents = tangents.ToArray();
            mesh.triangles = indices.ToArray();
            mesh.RecalculateBounds();
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        protected override void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        public virtual void ModifyMesh(Mesh mesh)
        {
            using (var vh = new VertexHelper(mesh)) { ModifyMesh(vh); vh.FillMesh(mesh); }
        }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Slider : Selectable
    {
        [System.Serializable] public class SliderEvent : Events.UnityEvent<float> { }
        float m_MinValue, m_MaxValue = 1f, m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public virtual float value { get { return m_Value; } set { Set(value); } }

        // Clamped to minValue..maxValue; onValueChanged only when it changes.
        protected virtual void Set(float input, bool sendCallback = true)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        [System.Serializable] public class DropdownEvent : Events.UnityEvent<int> { }

        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;
        public Text captionText;
        public Image captionImage;
        public DropdownEvent onValueChanged = new DropdownEvent();

        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public int value { get { return m_Value; } set { Set(value); } }

        // As Unity: nothing happens for the same value or with no options; otherwise clamped, shown and reported.
        void Set(int v, bool sendCallback = true)
        {
            if (v == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(v, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        protected override void Start() { RefreshShownValue(); }

        public void RefreshShownValue()
        {
            var data = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)] : null;
            if (captionText) captionText.text = data != null && data.text != null ? data.text : "";
            if (captionImage) { captionImage.sprite = data?.image; captionImage.enabled = captionImage.sprite != null; }
        }

        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
        public void AddOptions(List<string> options) { foreach (var s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
    }

    public class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which recalculates the layout groups and size fitters
        /// under the root at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
