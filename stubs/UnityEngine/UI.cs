// Stand-in for Unity's UnityEngine.UI (uGUI): Graphic, Image, Text, Selectable, Button, Toggle, ToggleGroup, Slider,
// Dropdown, GraphicRaycaster, Mask, MaskUtilities, StencilMaterial, LayoutRebuilder. Plain: nothing is drawn
// and nothing is laid out; the components keep their settings and raise their events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
    /// <summary>
    /// Settings sit in plain fields and events fire straight from the setters. Across objects, the
    /// shared state is the ToggleGroup's list, which a Toggle joins when its group is set, when it
    /// is enabled or when its state changes, plus the static records of StencilMaterial and
    /// LayoutRebuilder. GraphicRaycaster has an empty body and casts no rays, unlike Unity's, which
    /// finds the graphics under a pointer.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }

    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // The nearest Canvas on this object or its parents.
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null)
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
        [NonSerialized] protected bool m_ShouldRecalculateStencil = true;
        [NonSerialized] protected int m_StencilValue;
        [NonSerialized] protected Material m_MaskMaterial;

        public virtual Material GetModifiedMaterial(Material baseMaterial)
        {
            // No stencil material is applied, whereas Unity's swaps one in from StencilMaterial
            // when the graphic is maskable and sits under an enabled Mask.
            return baseMaterial;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_ShouldRecalculateStencil = true;
        }

        protected override void OnDisable()
        {
            m_ShouldRecalculateStencil = true;
            StencilMaterial.Remove(m_MaskMaterial);
            m_MaskMaterial = null;
            base.OnDisable();
        }
    }

    public class Image : MaskableGraphic
    {
        Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // Shown instead of sprite while set; reads back as sprite when none is set.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Max(0f, Math.Min(1f, value)); }
        }

        // Sizes the RectTransform to the shown sprite's rect; does nothing without a sprite.
        public virtual void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            // The sprite rect is used as it is, whereas Unity scales it by the sprite's pixels per
            // unit against the canvas's reference value.
            if (s != null && rt != null)
            {
                Rect r = s.rect;
                rt.sizeDelta = new Vector2(r.width, r.height);
            }
        }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = string.Empty;
        Font m_Font;
        int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        // Longest line length * fontSize * 0.5 (0 for empty text).
        public virtual float preferredWidth
        {
            // The font and its glyph metrics play no part in this or in preferredHeight, whereas
            // Unity measures the generated text.
            get
            {
                if (string.IsNullOrEmpty(m_Text))
                {
                    return 0f;
                }
                int longest = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * m_FontSize * 0.5f;
            }
        }

        // Line count * fontSize * 1.2 (0 for empty text).
        public virtual float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(m_Text))
                {
                    return 0f;
                }
                return m_Text.Split('\n').Length * m_FontSize * 1.2f;
            }
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color selectedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock cb = new ColorBlock();
                cb.normalColor = Color.white;
                cb.highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f);
                cb.pressedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f);
                cb.selectedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f);
                cb.disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f);
                cb.colorMultiplier = 1f;
                cb.fadeDuration = 0.1f;
                return cb;
            }
        }
    }

    [Serializable]
    public struct Navigation
    {
        public enum Mode { None, Horizontal, Vertical, Automatic, Explicit }

        public Mode mode;
        public Selectable selectOnUp;
        public Selectable selectOnDown;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;

        public static Navigation defaultNavigation
        {
            get
            {
                Navigation n = new Navigation();
                n.mode = Mode.Automatic;
                return n;
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        bool m_Interactable = true;
        Transition m_Transition = Transition.ColorTint;
        ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        Navigation m_Navigation = Navigation.defaultNavigation;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        public Navigation navigation
        {
            get { return m_Navigation; }
            set { m_Navigation = value; }
        }

        public virtual bool IsInteractable()
        {
            // Only this component's own flag counts here, whereas Unity also returns false when a
            // parent CanvasGroup blocks interaction.
            return m_Interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here, whereas Unity's Button ignores every button but the
            // left one.
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized] List<Toggle> m_Toggles = new List<Toggle>();

        List<Toggle> Toggles
        {
            get
            {
                if (m_Toggles == null)
                {
                    m_Toggles = new List<Toggle>();
                }
                m_Toggles.RemoveAll(t => t == null);
                return m_Toggles;
            }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (toggle != null && !Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            Toggles.Remove(toggle);
        }

        // Turns every other toggle of the group off.
        public void NotifyToggleOn(Toggle toggle)
        {
            // No check is made that the toggle belongs to the group, whereas Unity throws an
            // ArgumentException for a toggle outside it.
            foreach (Toggle t in Toggles.ToArray())
            {
                if (t != toggle)
                {
                    t.isOn = false;
                }
            }
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return Toggles.FindAll(t => t.isOn);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup m_Group;
        bool m_IsOn;

        // Setting the group registers this toggle with it (and leaves the old one).
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                }
            }
        }

        // A change invokes onValueChanged; turning on turns the group's other toggles off. In a group, the
        // last toggle that is on cannot be turned off.
        public bool isOn
        {
            get { return m_IsOn; }
            set { SetOn(value); }
        }

        void SetOn(bool value)
        {
            if (m_IsOn == value)
            {
                return;
            }
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
                // There is no allowSwitchOff setting, so a group always keeps its last toggle on,
                // as Unity does when allowSwitchOff is false.
                if (!value && !OthersOn())
                {
                    return;
                }
            }
            m_IsOn = value;
            if (m_IsOn && m_Group != null)
            {
                m_Group.NotifyToggleOn(this);
            }
            onValueChanged.Invoke(m_IsOn);
        }

        bool OthersOn()
        {
            foreach (Toggle t in m_Group.ActiveToggles())
            {
                if (t != this)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
            }
        }

        protected override void OnDestroy()
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
            base.OnDestroy();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, Unity flips a toggle only on a left click, while this stub takes any
            // button.
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        // Clamped between 0 and 1; a change invokes onValueChanged.
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                // The range is fixed to 0..1, with no minValue, maxValue or wholeNumbers, which
                // Unity's Slider clamps and rounds to.
                float v = Math.Max(0f, Math.Min(1f, value));
                if (v != m_Value)
                {
                    m_Value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        int m_Value;
        public DropdownEvent onValueChanged = new DropdownEvent();

        // A change invokes onValueChanged.
        public int value
        {
            get { return m_Value; }
            set
            {
                // There is no options list here, so any int is kept, whereas Unity clamps the
                // value to the option indices.
                if (value != m_Value)
                {
                    m_Value = value;
                    onValueChanged.Invoke(m_Value);
                }
            }
        }

        // Unity would open the option list here; nothing is shown in the stand-in.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    public class Mask : UIBehaviour
    {
        // The Graphic on the same object.
        public Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public virtual bool MaskEnabled()
        {
            return IsActive() && graphic != null;
        }
    }

    public static class MaskUtilities
    {
        // Walks from start up the parents; returns the last Canvas met, stopping at the first with overrideSorting.
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            Canvas found = null;
            for (Transform t = start; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null)
                {
                    found = c;
                    if (c.overrideSorting)
                    {
                        break;
                    }
                }
            }
            return found != null ? found.transform : null;
        }

        // Counts the ancestors from transform.parent up to and including stopAfter that carry an enabled Mask.
        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            if (transform == stopAfter)
            {
                return depth;
            }
            List<Mask> masks = new List<Mask>();
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                t.GetComponents(masks);
                foreach (Mask m in masks)
                {
                    if (m != null && m.MaskEnabled())
                    {
                        depth++;
                        break;
                    }
                }
                if (t == stopAfter)
                {
                    break;
                }
            }
            return depth;
        }
    }

    // Makes stencil materials. Each one is a StencilMaterial.Entry (a Material) that records the arguments it was
    // made with; GetEntry finds the ones not yet removed.
    public static class StencilMaterial
    {
        public class Entry : Material
        {
            public Material baseMat;
            public int stencilId;
            public StencilOp operation;
            public CompareFunction compareFunction;
            public ColorWriteMask colorWriteMask;
            public int readMask;
            public int writeMask;

            public Entry(Material baseMat) : base(baseMat)
            {
                this.baseMat = baseMat;
            }
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction,
            ColorWriteMask colorWriteMask, int readMask, int writeMask)
        {
            // Each call makes a new entry, and Remove drops it at once. Unity shares one material
            // per matching set of arguments, counts its users, and in some cases, such as a null
            // baseMat, gives back baseMat itself.
            Entry e = new Entry(baseMat)
            {
                stencilId = stencilID,
                operation = operation,
                compareFunction = compareFunction,
                colorWriteMask = colorWriteMask,
                readMask = readMask,
                writeMask = writeMask
            };
            e.name = "Stencil Id:" + stencilID + ", Op:" + operation + ", Comp:" + compareFunction + ", WriteMask:" + writeMask
                + ", ReadMask:" + readMask + ", ColorMask:" + colorWriteMask + " (" + (baseMat != null ? baseMat.name : "null") + ")";
            s_Entries.Add(e);
            return e;
        }

        public static void Remove(Material customMat)
        {
            if ((object)customMat != null)
            {
                s_Entries.RemoveAll(e => ReferenceEquals(e, customMat));
            }
        }

        // The record of a material made by Add (and not removed), or null.
        public static Entry GetEntry(Material customMat)
        {
            return s_Entries.Find(e => ReferenceEquals(e, customMat));
        }

        internal static void Clear()
        {
            s_Entries.Clear();
        }
    }

    // No layout engine: a rebuild only counts, so callers can be seen to rebuild.
    public static class LayoutRebuilder
    {
        public static int RebuildCount;
        public static RectTransform LastRebuilt;

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            RebuildCount++;
            LastRebuilt = layoutRoot;
        }
    }
}
