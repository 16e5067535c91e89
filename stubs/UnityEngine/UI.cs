// Stand-in for the Unity engine's UI: canvases, images, texts, buttons and sliders (state only,
// nothing is drawn), and the event system that sends touches to the topmost graphic.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    // A root canvas covers the screen: in overlay mode its world units are screen pixels; in
    // camera mode it stands 100 units (Unity's default plane distance) in front of its camera,
    // scaled to fill the camera's view.
    public class Canvas : Behaviour
    {
        RenderMode mode = RenderMode.ScreenSpaceOverlay;
        public RenderMode renderMode { get => mode; set { mode = value; Place(); } }
        public Camera worldCamera;

        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;

        internal static void PlaceAll()
        {
            foreach (Canvas c in Engine.Behaviours.OfType<Canvas>().ToArray()) c.Place();
        }

        internal void Place()
        {
            if (destroyed || !isRootCanvas || renderMode == RenderMode.WorldSpace) return;
            if (transform is RectTransform r) r.sizeDelta = new Vector2(Screen.width, Screen.height);
            Camera cam = worldCamera != null ? worldCamera : Camera.main;
            if (renderMode == RenderMode.ScreenSpaceCamera && cam != null)
            {
                transform.position = cam.transform.position + cam.transform.forward * 100f;
                transform.rotation = cam.transform.rotation;
                // Uses orthographicSize whatever the camera's projection, where Unity fits a
                // perspective camera by its field of view.
                transform.localScale = Vector3.one * (2f * cam.orthographicSize / Screen.height);
            }
            else
            {
                transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                transform.rotation = Quaternion.identity;
                transform.localScale = Vector3.one;
            }
        }

        // Where a world point of this canvas's tree lies on the screen.
        internal Vector2 ToScreen(Vector3 world)
        {
            Camera cam = worldCamera != null ? worldCamera : Camera.main;
            if (renderMode == RenderMode.ScreenSpaceOverlay || cam == null) return world;
            return cam.WorldToScreenPoint(world);
        }
    }

}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Mask : Behaviour
    {
        public bool showMaskGraphic = true;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Selectable : Behaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public SpriteState spriteState;
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        public override void OnPointerDown(PointerEventData e) { SetFrom(e.position); }
        public void OnDrag(PointerEventData e) { SetFrom(e.position); }

        // The value under the finger along the slider's length.
        void SetFrom(Vector2 screen)
        {
            if (!interactable || !(transform is RectTransform r)) return;
            Vector3 local = r.InverseTransformPoint(new Vector3(screen.x, screen.y, r.position.z));
            Rect rect = r.rect;
            // Always runs left to right along x, where Unity's slider can also run right to left
            // or vertically by its direction setting.
            float t = Mathf.Clamp01((local.x - rect.xMin) / rect.width);
            value = minValue + t * (maxValue - minValue);
        }
    }
}

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Dictionary<Object, Object> map);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
        internal override UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction a in listeners) e.listeners.Add((UnityAction)Engine.Remap(a, map));
            return e;
        }
    }

    [Serializable]
    public class UnityEvent<T> : UnityEventBase
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) { listeners.Add(a); }
        public void Invoke(T v) { foreach (UnityAction<T> a in listeners.ToArray()) a(v); }
        internal override UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            UnityEvent<T> e = (UnityEvent<T>)Activator.CreateInstance(GetType());
            foreach (UnityAction<T> a in listeners) e.listeners.Add((UnityAction<T>)Engine.Remap(a, map));
            return e;
        }
    }

    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta;
        public GameObject pointerPress, pointerDrag, pointerEnter;
    }

    // Sends each finger's touches to the topmost raycast-target graphic under it, and from there
    // to the nearest enabled handler up its parents, as Unity's touch input module does.
    public class EventSystem : Behaviour
    {
        static readonly Dictionary<int, PointerEventData> pointers = new Dictionary<int, PointerEventData>();

        internal static void Process()
        {
            foreach (Touch t in Input.current.ToArray())
            {
                if (!pointers.TryGetValue(t.fingerId, out PointerEventData e))
                {
                    if (t.phase != TouchPhase.Began) continue;
                    pointers[t.fingerId] = e = new PointerEventData();
                }
                e.delta = t.position - e.position;
                e.position = t.position;
                GameObject over = Raycast(t.position);
                if (t.phase == TouchPhase.Began)
                {
                    Hover(e, over);
                    e.pointerPress = Execute<IPointerDownHandler>(over, h => h.OnPointerDown(e)) ?? Handler<IPointerClickHandler>(over);
                    e.pointerDrag = Handler<IDragHandler>(over);
                }
                else if (t.phase == TouchPhase.Moved)
                {
                    Hover(e, over);
                    // Every move drags at once, with no drag threshold and no begin or end drag
                    // calls, unlike Unity's touch input module.
                    if (e.pointerDrag != null) Execute<IDragHandler>(e.pointerDrag, h => h.OnDrag(e), false);
                }
                else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    if (e.pointerPress != null) Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e), false);
                    GameObject click = Handler<IPointerClickHandler>(over);
                    if (click != null && click == e.pointerPress) Execute<IPointerClickHandler>(click, h => h.OnPointerClick(e), false);
                    Hover(e, null);
                    pointers.Remove(t.fingerId);
                }
            }
        }

        // Pointer exit for the handlers left behind when the finger moves off them (or lifts).
        static void Hover(PointerEventData e, GameObject over)
        {
            // Only exits are sent here, where Unity also sends pointer enter to the handlers newly
            // under the finger.
            if (e.pointerEnter == over) return;
            HashSet<GameObject> now = new HashSet<GameObject>();
            for (Transform t = over?.transform; t != null; t = t.parent) now.Add(t.gameObject);
            for (Transform t = e.pointerEnter != null ? e.pointerEnter.transform : null; t != null; t = t.parent)
                if (!now.Contains(t.gameObject)) Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(e), false);
            e.pointerEnter = over;
        }

        static bool Live(Component c) => !(c is Behaviour b) || b.isActiveAndEnabled;

        static GameObject Handler<T>(GameObject from)
        {
            for (Transform t = from?.transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.components.Any(c => c is T && !c.destroyed && Live(c))) return t.gameObject;
            return null;
        }

        static GameObject Execute<T>(GameObject from, Action<T> call, bool upward = true)
        {
            GameObject g = upward ? Handler<T>(from) : from;
            if (g == null || g.destroyed) return null;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is T h) || c.destroyed || !Live(c)) continue;
                try { call(h); }
                catch (Exception ex) { Engine.Error(ex, c, typeof(T).Name); }
            }
            return g;
        }

        // The topmost active, enabled raycast-target graphic holding the point: later siblings and
        // later canvases are on top.
        public static GameObject Raycast(Vector2 screen)
        {
            GameObject top = null;
            // Canvases stack in the order the engine lists them, with no sorting order, unlike
            // Unity's raycaster, which sorts hits by canvas sort order and depth.
            foreach (Canvas canvas in Engine.Behaviours.OfType<Canvas>().Where(c => c.isActiveAndEnabled && c.isRootCanvas).ToArray())
            {
                GameObject hit = null;
                void Walk(Transform t)
                {
                    if (!t.gameObject.activeInHierarchy) return;
                    Mask m = t.GetComponent<Mask>();
                    if (m != null && m.enabled && !Holds(canvas, t as RectTransform, screen)) return;
                    Graphic gr = t.GetComponent<Graphic>();
                    if (gr != null && gr.enabled && gr.raycastTarget && Holds(canvas, gr.rectTransform, screen)) hit = t.gameObject;
                    foreach (Transform c in t.children.ToArray()) Walk(c);
                }
                Walk(canvas.transform);
                if (hit != null) top = hit;
            }
            return top;
        }

        static bool Holds(Canvas canvas, RectTransform r, Vector2 screen)
        {
            if (r == null) return false;
            Vector3[] c = new Vector3[4];
            r.GetWorldCorners(c);
            Vector2 a = canvas.ToScreen(c[0]), b = canvas.ToScreen(c[1]), d = canvas.ToScreen(c[3]);
            Vector2 u = d - a, v = b - a, p = screen - a;
            float su = Vector2.Dot(p, u), sv = Vector2.Dot(p, v);
            return su >= 0 && su <= u.sqrMagnitude && sv >= 0 && sv <= v.sqrMagnitude;
        }

        internal static void Clear() { pointers.Clear(); }
    }
}
