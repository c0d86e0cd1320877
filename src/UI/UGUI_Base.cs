using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UI
{
    /// <summary>
    /// 所有UI类的父类
    /// </summary>
    public abstract class UGUI_Base : MonoBehaviour {

        /// <summary>
        /// Each name array is written by its rigist* method and read once by InitUIBase, which
        /// fills the paired dictionary with the name mapped to the component resolved through the
        /// links.
        /// </summary>
        private string[] name_GameObjects = new string[] { };
        private Dictionary<string, GameObject> _GameObjectDic = new Dictionary<string, GameObject>();
        private string[] name_RectTransforms = new string[] { };
        private Dictionary<string, RectTransform> _RectTransformDic = new Dictionary<string, RectTransform>();
        private string[] name_Texts = new string[] { };
        private Dictionary<string, Text> _TextDic = new Dictionary<string, Text>();
        private string[] name_Images = new string[] { };
        private Dictionary<string, Image> _ImageDic = new Dictionary<string, Image>();
        private string[] name_Buttons = new string[] { };
        private Dictionary<string, Button> _ButtonDic = new Dictionary<string, Button>();
        private string[] name_Sliders = new string[] { };
        private Dictionary<string, Slider> _SliderDic = new Dictionary<string, Slider>();
        private string[] name_Dropdowns = new string[] { };
        private Dictionary<string, GameDropDown> _DropdownDic = new Dictionary<string, GameDropDown>();
        /// <summary>
        /// Each inner array is one toggle group; the resolved toggles are stored per group, keyed
        /// by the ToggleGroup object's name and then by toggle name.
        /// </summary>
        private string[][] name_Toggles = new string[][] { };
        private Dictionary<string, Dictionary<string, Toggle>> _ToggleDic = new Dictionary<string, Dictionary<string, Toggle>>();

        private List<UnityAction> _toggleListener = new List<UnityAction>();

        /// <summary>
        /// Set true in Awake only after InitUIBase has resolved all registered names.
        /// </summary>
        [HideInInspector]
        public bool hasInit = false;
        /// <summary>
        /// Filled in InitUIBase after InitUI returns; it stays null until Awake, so link lookups
        /// before then have nothing to iterate.
        /// </summary>
        private UILink[] linkList;

        protected UGUI_Base()
        {

        }

        /// <summary>
        /// Runs first in Awake, before any link is resolved, so subclasses should only call the
        /// rigist* methods here; the lookup dictionaries are still empty.
        /// </summary>
        protected abstract void InitUI();

        /// <summary>
        /// Called once from Start, after Awake has resolved every registered widget.
        /// </summary>
        public abstract void Refresh();

        #region 对外函数

        public virtual void InitData(object initdata)
        {

        }

        public virtual void Show()
        {
            this.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Overridable event hooks; the listener components attached in addListener store this
        /// panel as notifyGo so that widget events can be routed back to it.
        /// </summary>
        public virtual void OnClickButton(GameObject go)
        {

        }

        public virtual void onToggleChange(GameObject group, GameObject go, bool isChecked)
        {
        }

        public virtual void onSliderChange(GameObject go, float value)
        {
        }

        public virtual void onDropdownChange(GameObject go, int value)
        {
        }

        public virtual void onDropdownClick(GameObject go)
        {
        }

        public virtual void onToggleDoubleClick(GameObject group, GameObject go)
        {
        }

        #endregion

        #region update

        /// <summary>
        /// The order matters: the widgets are resolved before hasInit is set, and update joins
        /// onUpdate last, so the first frame's update already sees filled dictionaries.
        /// </summary>
        private void Awake()
        {
            InitUIBase();
            hasInit = true;
            onUpdate += update;
        }

        /// <summary>
        /// Start runs after every Awake, so Refresh can safely use the helpers on resolved widgets.
        /// </summary>
        void Start()
        {
            Refresh();
        }

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }

        /// <summary>
        /// Other code may subscribe here; it fires each frame only while this component is enabled
        /// and its object active, so Hide stops it.
        /// </summary>
        public event Action onUpdate;

        void Update()
        {
            // An event with no subscribers is null in C#, so it is checked before being invoked.
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        public virtual void ondestroy() { }

        /// <summary>
        /// The base cleanup runs before the subclass hook ondestroy.
        /// </summary>
        void OnDestroy()
        {
            UGUI_Base_Destroy();
            ondestroy();
        }
        public void UGUI_Base_Destroy()
        {

        }

        /// <summary>
        /// Subscribed to onUpdate in Awake, so it runs every frame through Update rather than being
        /// called by Unity directly.
        /// </summary>
        public abstract void update();

        #endregion

        #region  GameOject
        private Dictionary<string, GameObject> GameObjectDic
        {
            get { return _GameObjectDic; }
        }

        protected void rigistGameObjects(params string[] values)
        {
            name_GameObjects = values;
        }

        /// <summary>
        /// Unknown names log an error and return null instead of throwing, so callers that
        /// dereference the result need a registered name.
        /// </summary>
        protected GameObject getGameObject(string name)
        {
            if (GameObjectDic.ContainsKey(name))
            {
                return GameObjectDic[name];
            }
            else
            {
                Debug.LogErrorFormat("GameObject对象沒有找到：{0}", name);
                return null;
            }

        }
        /// <summary>
        /// Asks each UILink in component order and returns the first non-null array; null when no
        /// link knows the name.
        /// </summary>
        protected GameObject[] getGameObjectList(string name)
        {
            GameObject[] objs = null;
            foreach (UILink link in linkList)
            {
                objs = link.GetArray(name);
                if (objs != null)
                {
                    return objs;
                }
            }
            return null;
        }

        #endregion

        #region RectTransform
        private Dictionary<string, RectTransform> RectTransformDic
        {
            get { return _RectTransformDic; }
        }

        protected void rigistRectTransforms(params string[] values)
        {
            name_RectTransforms = values;
        }

        #endregion

        #region Text
        private Dictionary<string, Text> LabelDic
        {
            get { return _TextDic; }
        }

        protected void rigistTexts(params string[] values)
        {
            name_Texts = values;
        }

        //文字
        protected void setText(string name, string str)
        {
            if (_TextDic.ContainsKey(name))
            {
                _TextDic[name].text = str;
                _TextDic[name].text = _TextDic[name].text.Replace("\\n", "\n");
            }
            else
            {
                Debug.LogErrorFormat("Label控件沒有找到：{0}", name);
            }
        }

        /// <summary>
        /// Reuses the label's PrinterText or adds one, then returns the duration reported by
        /// StartEffect; an unknown label logs an error and returns 0 without starting anything.
        /// </summary>
        protected float setPrinterText(string name, string str, float second = 0f, Action onFinished = null)
        {
            Text text = null;
            if (_TextDic.ContainsKey(name))
            {
                text = _TextDic[name];
            }
            else
            {
                Debug.LogErrorFormat("Label控件沒有找到：{0}", name);
            }

            if (text == null)
            {
                return 0f;
            }

            PrinterText pt = text.gameObject.GetComponent<PrinterText>();
            if (pt == null)
            {
                pt = text.gameObject.AddComponent<PrinterText>();
            }

            float time = pt.StartEffect(text, str, second, onFinished);

            return time;
        }

        /// <summary>
        /// Numeric overloads convert the value with ToString and pass it to the string version, so
        /// the same newline handling and logging apply.
        /// </summary>
        protected void setText(string label, int value)
        {
            setText(label, value.ToString());
        }

        protected void setText(string label, long value)
        {
            setText(label, value.ToString());
        }

        /// <summary>
        /// 设置文字颜色
        /// </summary>
        /// <param name="label"></param>
        /// <param name="color"></param>
        protected void setTextColor(string label, Color color)
        {
            if (_TextDic.ContainsKey(label))
            {
                _TextDic[label].color = color;
            }
            else
            {
                Debug.LogErrorFormat("Label控件沒有找到：{0}", label);
            }
        }
        /// <summary>
        /// 设置文字透明度
        /// </summary>
        /// <param name="name"></param>
        /// <param name="alpha"></param>
        protected void setTextAlpha(string name, float alpha)
        {

            if (_TextDic.ContainsKey(name))
            {
                // Rebuilds the color from the current r, g and b so that only alpha changes; e.g.
                // (1, 0.5, 0, 1) with alpha 0.3 becomes (1, 0.5, 0, 0.3).
                _TextDic[name].color = new Color(_TextDic[name].color.r, _TextDic[name].color.g, _TextDic[name].color.b, alpha);
            }
            else
            {
                Debug.LogErrorFormat("Text控件沒有找到：{0}", name);
            }
        }

        protected void setTextFontSize(string label, int size)
        {
            if (_TextDic.ContainsKey(label))
            {
                _TextDic[label].fontSize = size;
            }
            else
            {
                Debug.LogErrorFormat("Label控件沒有找到：{0}", label);
            }
        }

        protected void setTextFont(string label, Font font)
        {
            if (_TextDic.ContainsKey(label))
            {
                _TextDic[label].font = font;
            }
            else
            {
                Debug.LogErrorFormat("Label控件沒有找到：{0}", label);
            }
        }
        #endregion

        # region 图片
        private Dictionary<string, Image> ImageDic
        {
            get { return _ImageDic; }
        }

        protected void rigistImages(params string[] values)
        {
            name_Images = values;
        }

        /// <summary>
        /// 替换图片
        /// </summary>
        /// <param name="name"></param>
        /// <param name="iconStr"></param>
        protected void setImage(string name, string iconStr)
        {
            if (_ImageDic.ContainsKey(name))
            {
                // A null icon path hides the image instead of loading anything; any other path
                // enables it and loads a Sprite from Resources.
                if (iconStr != null)
                {
                    _ImageDic[name].enabled = true;
                    Sprite s = Resources.Load(iconStr, typeof(Sprite)) as Sprite;
                    // The result is assigned even when the load fails, so a null overrideSprite
                    // makes the Image fall back to its own sprite while the failure is logged.
                    _ImageDic[name].overrideSprite = s;
                    if (s == null)
                        Debug.Log("<color=red>替换图片失败，读取不到资源：" + iconStr + "</color>");

                }
                else
                {
                    _ImageDic[name].enabled = false;
                }
            }
            else
            {
                Debug.LogErrorFormat("Image控件沒有找到：{0}", name);
            }

        }

        protected void setImageEnable(string name, bool b)
        {
            if (_ImageDic.ContainsKey(name))
            {
                _ImageDic[name].enabled = b;
            }
            else
            {
                Debug.LogErrorFormat("Image控件沒有找到：{0}", name);
            }
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="name"></param>
        /// <param name="color"></param>
        protected void setImageColor(string name, Color color)
        {
            if (_ImageDic.ContainsKey(name))
            {
                _ImageDic[name].color = color;
            }
            else
            {
                Debug.LogErrorFormat("Image控件沒有找到：{0}", name);
            }
        }
        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="name"></param>
        /// <param name="alpha"></param>
        protected void setImageAlpha(string name, float alpha)
        {

            if (_ImageDic.ContainsKey(name))
            {
                // Only alpha is replaced; r, g and b are copied from the current color.
                _ImageDic[name].color = new Color(_ImageDic[name].color.r, _ImageDic[name].color.g, _ImageDic[name].color.b, alpha);
            }
            else
            {
                Debug.LogErrorFormat("Image控件沒有找到：{0}", name);
            }
        }
        /// <summary>
        /// 设置填充百分比
        /// </summary>
        /// <param name="name"></param>
        /// <param name="percent"></param>
        protected void setImageFillPercent(string name, float percent)
        {

            if (_ImageDic.ContainsKey(name))
            {
                // The value is a 0–1 fraction, e.g. 0.25 shows a quarter, and it only has a
                // visible effect when the Image uses a Filled type.
                _ImageDic[name].fillAmount = percent;
            }
            else
            {
                Debug.LogErrorFormat("Image控件沒有找到：{0}", name);
            }
        }

        protected void setImageNativeSize(string name)
        {
            if (_ImageDic.ContainsKey(name))
            {
                // The image is sized to its sprite, then grown by one unit on each axis, e.g. a
                // 64×32 sprite ends at 65×33.
                _ImageDic[name].SetNativeSize();
                _ImageDic[name].GetComponent<RectTransform>().sizeDelta = _ImageDic[name].GetComponent<RectTransform>().sizeDelta + new Vector2(1f, 1f);
            }
            else
            {
                Debug.LogErrorFormat("Image控件沒有找到：{0}", name);
            }
        }
        #endregion

        #region 按钮
        private Dictionary<string, Button> ButtonDic
        {
            get { return _ButtonDic; }
        }

        protected void rigistButtons(params string[] values)
        {
            name_Buttons = values;
        }

        //enable
        protected void setButtonInteractable(string name, bool b)
        {
            if (_ButtonDic.ContainsKey(name))
            {
                _ButtonDic[name].interactable = b;
            }
            else
            {
                Debug.LogErrorFormat("Button控件沒有找到：{0}", name);
            }
        }

        /// <summary>
        /// Color.black works as "keep the current value" for each of the four states, so pure black
        /// cannot be set this way. Nothing happens unless the button uses a ColorTint transition,
        /// and an unknown name is ignored without logging.
        /// </summary>
        protected void SetButtonTrans(string name, Color normal, Color highLight, Color press, Color disable)
        {
            if (_ButtonDic.ContainsKey(name))
            {
                Button btn = _ButtonDic[name];
                if (btn.transition == Selectable.Transition.ColorTint)
                {
                    var cb = new ColorBlock();
                    if (normal != Color.black)
                    {
                        cb.normalColor = normal;
                    }
                    else
                    {
                        cb.normalColor = btn.colors.normalColor;
                    }
                    if (highLight != Color.black)
                    {
                        cb.highlightedColor = highLight;
                    }
                    else
                    {
                        cb.highlightedColor = btn.colors.highlightedColor;
                    }
                    if (press != Color.black)
                    {
                        cb.pressedColor = press;
                    }
                    else
                    {
                        cb.pressedColor = btn.colors.pressedColor;
                    }
                    if (disable != Color.black)
                    {
                        cb.disabledColor = disable;
                    }
                    else
                    {
                        cb.disabledColor = btn.colors.disabledColor;
                    }
                    // A new ColorBlock starts zeroed, so the selected colour, the multiplier and
                    // the fade duration are copied over to keep their current values.
                    cb.selectedColor = btn.colors.selectedColor;
                    cb.colorMultiplier = btn.colors.colorMultiplier;
                    cb.fadeDuration = btn.colors.fadeDuration;
                    btn.colors = cb;
                }
            }
        }
        #endregion

        #region Slider
        private Dictionary<string, Slider> SliderDic
        {
            get { return _SliderDic; }
        }

        protected void rigistSliders(params string[] values)
        {
            name_Sliders = values;
        }

        /// <summary>
        /// Setting the value raises the slider's onValueChanged, which the listener added in
        /// addListener receives, so code changes are reported the same way as user drags.
        /// </summary>
        protected void SetSliderValue(string slider, float value)
        {
            if (_SliderDic.ContainsKey(slider))
            {
                _SliderDic[slider].value = value;
            }
            else
            {
                Debug.LogErrorFormat("slider控件沒有找到：{0}", slider);
            }
        }
        #endregion

        #region Dropdown
        private Dictionary<string, GameDropDown> DropdownDic
        {
            get { return _DropdownDic; }
        }

        protected void rigistDropdowns(params string[] values)
        {
            name_Dropdowns = values;
        }

        #endregion

        #region Toggle
        private Dictionary<string, Dictionary<string, Toggle>> ToggleDic
        {
            get { return _ToggleDic; }
        }

        /// <summary>
        /// Each argument array becomes one toggle group, and any earlier registration is replaced.
        /// </summary>
        protected void rigistToggles(params string[][] values)
        {
            name_Toggles = values;
        }

        /// <summary>
        /// Convenience overload that registers all the given names as one single group.
        /// </summary>
        protected void rigistToggles(params string[] values)
        {
            name_Toggles = new string[1][];
            name_Toggles[0] = values;
        }

        /// <summary>
        /// 代码中构建的Toggle，需要主动通过代码订阅事件
        /// </summary>
        /// <param name="toggleGroup"></param>
        /// <param name="go"></param>
        protected void registDynamicToggle(GameObject toggleGroup, GameObject go, bool isOn = false)
        {
            // The group is assigned before addListener so that the listener records this group,
            // and isOn is set afterwards so that its change event reaches the listener.
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.group = toggleGroup.GetComponent<ToggleGroup>();
            addListener<Toggle>(go);
            if (isOn)
            {
                toggle.isOn = true;
            }
        }
        #endregion

        #region 工具函数
        protected T getUIComponent<T>(string name) where T : Component
        {
            // Dispatches on T to the dictionary for that type. These lookups use the indexer
            // directly, so an unregistered name throws KeyNotFoundException instead of logging
            // like the set* helpers do.
            if (typeof(UnityEngine.GameObject) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_GameObjectDic[name], typeof(T));
                return comp;
            }
            else if (typeof(UnityEngine.RectTransform) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_RectTransformDic[name], typeof(T));
                return comp;
            }
            else if (typeof(UnityEngine.UI.Text) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_TextDic[name], typeof(T));
                return comp;
            }
            else if (typeof(UnityEngine.UI.Image) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_ImageDic[name], typeof(T));
                return comp;
            }
            else if (typeof(UnityEngine.UI.Button) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_ButtonDic[name], typeof(T));
                return comp;
            }
            else if (typeof(UnityEngine.UI.Slider) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_SliderDic[name], typeof(T));
                return comp;
            }
            else if (typeof(GameDropDown) == typeof(T))
            {
                T comp = (T)System.Convert.ChangeType(_DropdownDic[name], typeof(T));
                return comp;
            }
            else if (typeof(UnityEngine.UI.Toggle) == typeof(T))
            {
                // Toggles are nested by group, so every group is searched and the first group that
                // holds the name wins; a miss logs and returns null.
                foreach (KeyValuePair<string, Dictionary<string, Toggle>> pair in _ToggleDic)
                {
                    if (pair.Value.ContainsKey(name))
                    {
                        T comp = (T)System.Convert.ChangeType(pair.Value[name], typeof(T));
                        return comp;
                    }
                }
                Debug.LogError("Toggle未找到：" + name);
                return null;
            }
            else
            {
                Debug.LogError("类型：" + typeof(T).ToString() + "没有被UI_Base注册！");
                return null;
            }
        }

        /// <summary>
        /// 获取一定是GameObject
        /// 如果是脚本 则获取脚本的Game Object
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected GameObject getUIGameObject<T>(string name) where T : Component
        {
            // Returns the GameObject of the component found by getUIComponent<T>, so it shares the
            // same dispatch and the same throwing behaviour on unknown names.
            return getUIComponent<T>(name).gameObject;
        }

        protected GameObject getUIGameObject(string name)
        {
            // Reads the GameObject dictionary directly, so an unknown name throws here instead of
            // logging as getGameObject does.
            return _GameObjectDic[name];
        }

        #endregion

        #region 内部操作函数

        private void addListener<T>(GameObject go)
        {
            //解决editor模式下button属性面板无法刷新
            if (!Application.isPlaying)
            {
                return;
            }

            if (typeof(T) == typeof(Button))
            {
                Button comp = go.GetComponent<Button>();
                // A new listener is added only if the object has none yet or its first one reports
                // to another panel, so repeated registration on the same panel does not stack
                // button listeners.
                if (go.GetComponent<UGUI_ButtonListener>() == null || go.GetComponent<UGUI_ButtonListener>().notifyGo != this)
                {
                    var ml = go.AddComponent<UGUI_ButtonListener>();
                    ml.notifyGo = this;
                    comp.onClick.AddListener(() =>
                    {
                        ml.OnClickButton();
                    });
                }
            }
            else if (typeof(T) == typeof(Toggle))
            {
                Toggle comp = go.GetComponent<Toggle>();
                // Toggle, slider and dropdown paths have no such check: each call adds a new
                // listener component and another subscription.
                var ml = go.AddComponent<UGUI_ToggleListener>();
                ml.notifyGo = this;
                if (comp.group == null)
                {
                    Debug.LogError("Link：" + go.name + "没有group组件");
                }
                // A toggle with no group logs the error and relays its changes with no group.
                ml.toggleGroup = comp.group == null ? null : comp.group.gameObject;
                // onValueChanged passes the new isOn state to the listener, which also holds the
                // group object captured above.
                comp.onValueChanged.AddListener(ml.OnClickToggle);
            }
            else if (typeof(T) == typeof(Slider))
            {
                Slider comp = go.GetComponent<Slider>();
                var ml = go.AddComponent<UGUI_SliderListener>();
                ml.notifyGo = this;
                comp.onValueChanged.AddListener(ml.OnSlider);
            }
            else if (typeof(T) == typeof(GameDropDown))
            {
                GameDropDown comp = go.GetComponent<GameDropDown>();
                var ml = go.AddComponent<UGUI_DropDownListener>();
                ml.notifyGo = this;
                comp.onValueChanged.AddListener(ml.OnDropdownChange);
                comp.onClick.AddListener(ml.OnClick);
            }
        }

        private void InitUIBase()
        {
            // InitUI must run first so the name arrays are filled, and linkList must be fetched
            // before any registComponent call reads it.
            InitUI();
            linkList = this.gameObject.GetComponents<UILink>();
            registComponent(name_GameObjects, _GameObjectDic);
            registComponent(name_RectTransforms, _RectTransformDic);
            registComponent(name_Texts, _TextDic);
            registComponent(name_Images, _ImageDic);
            registComponent(name_Buttons, _ButtonDic);
            registComponent(name_Sliders, _SliderDic);
            registComponent(name_Dropdowns, _DropdownDic);
            registToggleGroup(name_Toggles, _ToggleDic);
        }

        private void registComponent<T>(string[] nameList, Dictionary<string, T> dic)
        {
            // Every name is looked up in every link. When several links hold the same name, the
            // later link overwrites the earlier entry, and each match can attach its own listener.
            // Names found in no link are left out of the dictionary, so the helpers log them as
            // missing.
            foreach (string n in nameList)
            {
                bool isFind = false;
                foreach (UILink link in linkList)
                {
                    var go = link.Get(n);
                    if (go)
                    {
                        if (typeof(GameObject) == typeof(T))
                        {
                            // A GameObject is stored as it is, with no component lookup and no
                            // listener.
                            T comp = (T)System.Convert.ChangeType(go, typeof(T));
                            dic[n] = comp;
                            isFind = true;
                        }
                        else
                        {
                            // A link object without the requested component is still stored, as
                            // null, after logging, and gets no listener. Helpers that find the key
                            // will then dereference that null.
                            T comp = go.GetComponent<T>();
                            if (comp == null)
                            {
                                Debug.LogError("NGUI-Link：" + n + "（GameObejct） 未找到(" + typeof(T) + ")组件");
                            }
                            dic[n] = comp;
                            isFind = true;

                            if (comp != null)
                                addListener<T>(go);
                        }
                    }
                }
            }
        }

        private void registToggleGroup(string[][] nameList, Dictionary<string, Dictionary<string, Toggle>> dic)
        {
            // Links form the outer loop and names the inner one, so toggles are collected in link
            // order. A group with no matching toggle is not stored.
            foreach (string[] group in nameList)
            {
                Dictionary<string, Toggle> tmp = new Dictionary<string, Toggle>();
                ToggleGroup toggleGroup = null;
                foreach (UILink link in linkList)
                {
                    foreach (string n in group)
                    {
                        var go = link.Get(n);
                        if (go)
                        {
                            Toggle toggle = go.GetComponent<Toggle>();
                            tmp[n] = toggle;

                            // The first toggle with a group sets the expected group. Any later
                            // toggle whose group differs, including a toggle with none, logs an
                            // error and returns. That abandons this group and all groups after it,
                            // while earlier groups stay stored.
                            if (toggleGroup == null)
                            {
                                toggleGroup = toggle.group;
                            }
                            if (toggleGroup != toggle.group)
                            {
                                Debug.LogErrorFormat("Toggle分组错误：{0}", n);
                                return;
                            }
                            addListener<Toggle>(go);
                        }
                    }
                }

                if (toggleGroup != null)
                {
                    // Groups are keyed by the ToggleGroup object's name, so two groups whose
                    // objects share a name overwrite each other here.
                    dic[toggleGroup.name] = tmp;
                }
            }
        }

        /// <summary>
        /// Returns the first link's match, unlike registComponent, where the last matching link
        /// wins.
        /// </summary>
        private GameObject getGoFromLink(string name)
        {
            foreach (UILink link in linkList)
            {
                var go = link.Get(name);
                if (go)
                {
                    return go;
                }
            }
            return null;
        }
        #endregion

        #region other interface
        protected void setActive(string name, bool b)
        {
            // SetActive is only called when the state actually changes; unknown names are reported
            // by getGameObject's error log.
            if (b && !getGameObject(name).activeSelf)
            {
                getGameObject(name).SetActive(true);
            }
            else if (!b && getGameObject(name).activeSelf)
            {
                getGameObject(name).SetActive(false);
            }
        }



        #endregion
    }


}
