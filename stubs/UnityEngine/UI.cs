// Stand-in for the Unity engine, not the engine: UnityEvents, the UI components, the pointer events and
// the two UI extensions that the game's scripts use, with only the members that they call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();
        public void RemoveAllListeners() => calls.Clear();

        /// <summary>The copy of an instantiated object holds its own event, with the original's listeners.</summary>
        internal UnityEventBase Copy()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = new List<Delegate>(calls);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public void SetNativeSize() => rectTransform.rect = new Rect(0, 0, texture.width, texture.height);
    }

    public class Mask : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        /// <summary>
        /// These differ from Unity's default block, whose highlighted, pressed and disabled colours
        /// are lighter tints and whose disabled colour is half transparent.
        /// </summary>
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.grey, disabledColor = Color.grey,
        };
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    /// <summary>A click on a button that is not interactable does nothing.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class InputField : Selectable
    {
        string value = string.Empty;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        /// <summary>
        /// Nothing in this stub raises onEndEdit. Unity's InputField raises it when editing ends.
        /// </summary>
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public Graphic placeholder;
        public Text textComponent;

        /// <summary>Setting it to another text raises onValueChanged.</summary>
        public string text
        {
            get => value;
            set
            {
                if (this.value == (value ?? string.Empty)) return;
                this.value = value ?? string.Empty;
                onValueChanged.Invoke(this.value);
            }
        }
    }

    /// <summary>
    /// An empty class here, so it sets no sizes for any layout, unlike Unity's LayoutElement.
    /// </summary>
    public class LayoutElement : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        /// <summary>
        /// Nothing in this stub reads it, so a group that stops blocking raycasts still gets the
        /// events sent to it. In Unity its objects are then no longer hit.
        /// </summary>
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI.Extensions
{
    public class UICircle : Graphic { }

    /// <summary>A text whose click raises onHrefClick with the href of the &lt;a href=...&gt; link in it.</summary>
    public class TextPic : Text, IPointerClickHandler
    {
        public HrefClickEvent onHrefClick = new HrefClickEvent();
        public class HrefClickEvent : UnityEvent<string> { }

        /// <summary>
        /// This takes the first link in the text whatever the click position, where TextPic picks
        /// the link under the pointer.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            Match link = Regex.Match(text, "<a href=[\"']?([^\"'>\\s]+)[\"']?\\s*>");
            if (link.Success) onHrefClick.Invoke(link.Groups[1].Value);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public RaycastResult pointerPressRaycast;
        public RaycastResult pointerCurrentRaycast;
    }

    /// <summary>
    /// The pointer, as the start and the tests give it: each event goes to the nearest object, the one hit or a
    /// parent, that handles it, on every active component of it that handles it.
    /// </summary>
    public static class EventSystem
    {
        static GameObject Handler<T>(GameObject hit)
        {
            for (var t = hit.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Any()) return t.gameObject;
            return null;
        }

        static IEnumerable<T> Handlers<T>(GameObject go) =>
            go.GetComponents<T>().Where(h => (h as Behaviour).enabled && go.activeInHierarchy).ToArray();

        static GameObject Send<T>(GameObject hit, Action<T> call)
        {
            GameObject target = hit == null ? null : Handler<T>(hit);
            if (target != null) foreach (T h in Handlers<T>(target)) Engine.Run(() => { call(h); return null; });
            return target;
        }

        static PointerEventData At(GameObject hit) => new PointerEventData
        {
            position = hit.transform.position,
            pointerPressRaycast = new RaycastResult { gameObject = hit },
            pointerCurrentRaycast = new RaycastResult { gameObject = hit },
        };

        public static void Click(GameObject hit)
        {
            var e = At(hit);
            e.pointerPress = Handler<IPointerClickHandler>(hit);
            Send<IPointerClickHandler>(hit, h => h.OnPointerClick(e));
        }

        public static void Enter(GameObject hit) { var e = At(hit); Send<IPointerEnterHandler>(hit, h => h.OnPointerEnter(e)); }
        public static void Exit(GameObject hit) { var e = At(hit); Send<IPointerExitHandler>(hit, h => h.OnPointerExit(e)); }

        /// <summary>Begin drag on what is hit, drag to the target, drop on it, end drag.</summary>
        public static void Drag(GameObject hit, GameObject target)
        {
            var e = At(hit);
            e.pointerDrag = Handler<IDragHandler>(hit);
            if (e.pointerDrag == null) return;
            Send<IBeginDragHandler>(e.pointerDrag, h => h.OnBeginDrag(e));
            e.position = target.transform.position;
            e.pointerCurrentRaycast = new RaycastResult { gameObject = target };
            Send<IDragHandler>(e.pointerDrag, h => h.OnDrag(e));
            Send<IDropHandler>(target, h => h.OnDrop(e));
            Send<IEndDragHandler>(e.pointerDrag, h => h.OnEndDrag(e));
        }
    }
}
