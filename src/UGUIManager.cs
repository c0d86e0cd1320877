/*
 * Keeps one persistent UI root and tracks the windows ShowUI opens from Resources prefabs in a
 * dictionary of stacking values. Instance finds the root object or instantiates it, marks it to
 * survive scene loads and takes the UGUIManager component on it. ShowUI reuses a registered window
 * by name or builds a new one. HideUI lowers windows, and CloseUI and the bulk forms destroy and
 * unregister them. Each raise takes the next value from the top counter and each hide the next
 * from the bottom counter, and the stepped counter is also passed to UIUtils.SetCanvasOrder as the
 * window's sort order.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UGUIManager : MonoBehaviour
{
    private UI_Foreign _foreign;
    /// <summary>
    /// Stacking value per registered window. Raised windows hold zero or more, taken from top, and
    /// hidden ones hold zero or less, taken from bottom. Closing removes the entry; hiding keeps
    /// it.
    /// </summary>
    private Dictionary<Window_Base_UGUI, int> _dic = new Dictionary<Window_Base_UGUI, int>();
    /// <summary>
    /// Window skipped by Dic_GetTop and used by CreateEternityUI as the parent of the objects it
    /// creates.
    /// </summary>
    public static Window_Base_UGUI eternityUI ;
    public GameObject androidCustomController;
    
    public UGUIManager() { }
    
    /// <summary>
    /// Created on first read and reused afterwards.
    /// </summary>
    public UI_Foreign Foreign
    {
        get
        {
            if (_foreign == null)
            {
                _foreign = new UI_Foreign();
            }
            return _foreign;
        }
    }
    

    /// <summary>
    /// The counters only move outward: top grows on every add or raise and bottom shrinks on every
    /// hide. Neither is ever reset, not even by CloseAllUI.
    /// </summary>
    private int top;
    private int bottom;
    
    private static void Init()
    {
        
    }

    void Start()
    {
        
        
    }

    void OnDestroy()
    {
        
    }
    
    void Update()
    {
    }
    
    /// <summary>
    /// Registers a new window or raises one that is already registered. The stored value is top
    /// before the increment, while the canvas gets the value after it. On a fresh manager the first
    /// window stores 0 and gets sort order 1; the second stores 1 and gets 2.
    /// </summary>
    void Dic_Add(Window_Base_UGUI ui)
    {
        if (_dic.ContainsKey(ui))
        {
            Dic_SetTop(ui);
        }
        else
        {
            _dic.Add(ui, top++);
            UIUtils.SetCanvasOrder(ui, top);
        }
    }

    /// <summary>
    /// Returns the window with the largest stored value above zero, skipping eternityUI. Hidden
    /// windows hold zero or less, so they never win, and null comes back when nothing qualifies.
    /// </summary>
    public Window_Base_UGUI Dic_GetTop()
    {
        int topValue = 0;
        Window_Base_UGUI ui = null;
        foreach (Window_Base_UGUI item in _dic.Keys)
        {
            if (item == eternityUI)
                continue;
            if (_dic[item] > topValue)
            {
                topValue = _dic[item];
                ui = item;
            }
        }
        return ui;
    }

    /// <summary>
    /// Linear search by GameObject name. With duplicate names, the match depends on dictionary
    /// enumeration order.
    /// </summary>
    public Window_Base_UGUI Dic_GetUI(string name)
    {
        foreach (Window_Base_UGUI item in _dic.Keys)
        {
            if (item.name == name)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns 0 for an unregistered window, which is the same value the first added window holds.
    /// </summary>
    private int Dic_GetUIValue(Window_Base_UGUI ui)
    {
        if (_dic.ContainsKey(ui))
        {
            return _dic[ui];
        }
        return 0;
    }

    /// <summary>
    /// Moves a registered window below all others and ignores unregistered ones. Like Dic_Add, it
    /// stores the counter before the step and applies the value after it. The first hide stores 0
    /// and sets order -1; the next stores -1 and sets -2.
    /// </summary>
    void Dic_Hide(Window_Base_UGUI ui)
    {
        if (_dic.ContainsKey(ui))
        {
            _dic[ui] = bottom--;
            UIUtils.SetCanvasOrder(ui, bottom);
        }
    }

    void Dic_Show(Window_Base_UGUI ui)
    {
        Dic_Add(ui);
    }

    void Dic_Remove(Window_Base_UGUI ui)
    {
        if (_dic.ContainsKey(ui))
        {
            _dic.Remove(ui);
        }
    }

    /// <summary>
    /// Gives the window a fresh top value, so the most recently raised window outranks every
    /// earlier one.
    /// </summary>
    void Dic_SetTop(Window_Base_UGUI ui)
    {
        if (_dic.ContainsKey(ui))
        {
            _dic[ui] = top++;
            UIUtils.SetCanvasOrder(ui, top);
        }
        else
        {
            Debug.Log("没有这个ui!!+       " + ui.name);
        }
    }

    private void Dic_Clear()
    {
        _dic.Clear();
    }

    private static UGUIManager instance;
    public GameObject UIRoot
    {
        get { return uiroot; }
    }
    /// <summary>
    /// Runs the lookup on every access. Once an instance exists it is returned directly, but this
    /// returns null while the root prefab cannot be loaded.
    /// </summary>
    public static UGUIManager Instance
    {
        get
        {
            instance = GetOrCreateInstance();
            return instance;
        }
    }
    /// <summary>
    /// Prefers a root already in the scene, found by name, and instantiates the Resources prefab
    /// only when none exists.
    /// </summary>
    private static UGUIManager GetOrCreateInstance()
    {
        if (instance == null)
        {
            uiroot = GameObject.Find(UGUIData.uirootname);
            
            if (uiroot  == null)
            {
                GameObject uirootPrefab = Resources.Load(UGUIData.uiroot_path) as GameObject;
                
                if (uirootPrefab == null)
                {
                    Debug.LogError("没有找到uiroot:(当前路径)    " + UGUIData.uiroot_path);
                    return null;
                }

                uiroot = Instantiate(uirootPrefab);
                
            }
            
            instance = uiroot.GetComponent<UGUIManager>();
            // Instantiate appends (Clone) to the name; stripping it restores the prefab's own
            // name.
            uiroot.name = uiroot.name.Replace("(Clone)",string.Empty);
            canvas = uiroot.GetComponent<Canvas>();
            // Keeps the root and its children alive across scene loads.
            DontDestroyOnLoad(uiroot);
            Init();
        }
        return instance;
    }

    public static Canvas canvas;
    
    static GameObject uiroot;

    /// <summary>
    /// open UI
    /// </summary>
    /// <param name="uiname">uiname</param>
    /// <param name="initdata">initdata</param>
    public Window_Base_UGUI ShowUI(string uiname, object initdata = null,bool isHide = false)
    {
        Debug.Log("open UI: " + uiname);
        // A registered window is reused: it is raised, shown, given the new data and refreshed.
        // Otherwise a new one is built, and that path only calls InitData, skipping even that when
        // isHide is set.
        Window_Base_UGUI win = GetUI(uiname);
        if (win != null)
        {
            Dic_SetTop(win);
            win.Show();
            win.InitData(initdata);
            win.Refresh();
            return win;
        }

        // Overload resolution picks the private CreateUI here, because initdata is typed object
        // rather than GameObject.
        win = CreateUI(uiname, initdata, isHide);
        
        return win;
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="win"></param>
    public void CloseUI(Window_Base_UGUI win)
    {
        // The window leaves the dictionary, so a later ShowUI builds a fresh instance. Destroy
        // takes effect at the end of the frame, so the log below can still read the name.
        if (win == null) return;
        if (win.gameObject != null)
        {
            Destroy(win.gameObject);
        }
        Dic_Remove(win);
        Debug.LogFormat("<color=red>close ui:{0}</color>", win.gameObject.name);
    }
    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="uiname">UI的名字</param>
    public void CloseUI(string uiname)
    {
        Window_Base_UGUI win = GetUI(uiname);
        if (win != null)
        {
            CloseUI(win);
        }
    }
    /// <summary>
    /// 通过UI的名字隐藏UI
    /// </summary>
    /// <param name="uiname">UI的名字</param>
    public void HideUI(string uiname)
    {
        Window_Base_UGUI win = GetUI(uiname);
        HideUI(win);
    }
    /// <summary>
    /// 隐藏UI
    /// </summary>
    /// <param name="ui">指定UI</param>
    public void HideUI(Window_Base_UGUI ui)
    {
        if (ui == null)
            return;
        Dic_Hide(ui);
        ui.Hide();
    }

    /// <summary>
    /// 关闭所有UI
    /// </summary>
    public void CloseAllUI()
    {
        // Keys are copied first so that CloseUI can remove entries while the loop runs.
        List<Window_Base_UGUI> lst_winds = new List<Window_Base_UGUI>();
        foreach (Window_Base_UGUI ui in _dic.Keys)
        {
            lst_winds.Add(ui);
        }
        foreach (Window_Base_UGUI ui in lst_winds)
        {
            CloseUI(ui);
        }
        // The top and bottom counters keep their values.
        Dic_Clear();
    }

    /// <summary>
    /// 隐藏所有UI
    /// </summary>
    public void HideAllUI()
    {
        // HideUI lowers each window in the stacking order and hides it; entries stay in _dic, so
        // ShowUI can bring them back.
        foreach (Window_Base_UGUI ui in new List<Window_Base_UGUI>(_dic.Keys))
        {
            HideUI(ui);
        }
    }

    /// <summary>
    /// 关闭所有UI除了列表里的UI
    /// </summary>
    /// <param name="uiname"></param>
    public void CloseAllUIBut(params string[] uiname)
    {
        // Names are resolved with GetUI. A name with no registered window becomes null and
        // protects nothing.
        List<Window_Base_UGUI> lst_winds = new List<Window_Base_UGUI>();
        for (int i = 0; i < uiname.Length; i++)
        {
            lst_winds.Add(GetUI(uiname[i]));
        }
        // Iterates over a copy because CloseUI removes entries. The kept windows stay registered,
        // since nothing here clears the dictionary.
        foreach (Window_Base_UGUI ui in new List<Window_Base_UGUI>(_dic.Keys))
        {
            bool shouldClose = true;
            for (int i = 0; i < lst_winds.Count; i++)
            {
                if (lst_winds[i] == ui)
                {
                    shouldClose = false;
                    break;
                }
            }
            if (shouldClose)
            {
                CloseUI(ui);
            }
        }
    }

    /// <summary>
    /// 获取UI
    /// </summary>
    /// <param name="uiname">uiname</param>
    /// <returns></returns>
    public Window_Base_UGUI GetUI(string uiname)
    {
        // Only the last path segment is compared, because created windows are named after their
        // prefab. Both ui/prefab/Win_Game and Win_Game find the window named Win_Game. Split
        // always yields at least one element.
        string[] list = uiname.Split('/');
        if (list.Length > 0)
        {
            uiname = list[list.Length - 1];
        }
        return Dic_GetUI(uiname);
    }

    /// <summary>
    /// 生成一个ui在ui根节点下，只限一个可以用gobj.GetComponent来获取对应关系
    /// </summary>
    /// <param name="assetname">路径</param>
    /// <param name="parent">父物体</param>
    /// <param name="isShow">是否显示</param>
    /// <param name="initdata">数据</param>
    /// <param name="resetOffset">是否调整Offset</param>
    /// <returns></returns>
    public GameObject CreateUI(string assetname, GameObject parent, bool isShow = true, object initdata = null, bool resetOffset = false)
    {
        GameObject gobj = Resources.Load<GameObject>(assetname);
        
        // Without a parent, nothing is instantiated: the loaded prefab asset itself is returned,
        // or null when the path is missing.
        if (parent != null)
        {
            if (gobj == null)
            {
                Debug.LogErrorFormat("缺少资源：{0}", assetname);
                return null;
            }
            // Objects made here are not added to _dic, so GetUI, HideUI and CloseUI never see
            // them.
            GameObject go = GameObject.Instantiate(gobj);

            Transform t = go.transform;

            t.SetParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            // The local transform is reset after parenting, so the prefab's own position, rotation
            // and scale are discarded.
            t.localScale = Vector3.one;
            go.name = go.name.Replace("(Clone)", string.Empty);
            RectTransform rtrans = go.GetComponent<RectTransform>();
            if (rtrans)
            {
                rtrans.anchoredPosition = Vector3.zero;
                // Zero offsets make the rect match its anchor area inside the parent exactly.
                if (resetOffset)
                {
                    rtrans.offsetMin = Vector2.zero;
                    rtrans.offsetMax = Vector2.zero;
                }
            }
            // InitData runs only when data is given and the object carries a UGUI_Base. It runs
            // before SetActive, so objects created hidden still get their data.
            if (initdata != null)
            {
                UGUI_Base win = go.GetComponent<UGUI_Base>();
                if (win != null)
                {
                    win.InitData(initdata);
                }
            }
            go.SetActive(isShow);
            return go;
        }

        return gobj;
    }

    /// <summary>
    /// 生成一个在EternityUI上的ui在EternityUI/EternityUI下
    /// </summary>
    /// <param name="assetname"></param>
    /// <param name="worldPos"></param>
    /// <param name="initdata"></param>
    /// <param name="isShow"></param>
    /// <param name="resetOffset"></param>
    /// <returns></returns>
    public UI.UGUI_Base CreateEternityUI(string assetname,Vector3 worldPos, object initdata = null, bool isShow = true, bool resetOffset = false)
    {
        // Requires eternityUI to be assigned and to contain a child named EternityUI. The new
        // object is then placed from worldPos through UIUtils.
        GameObject parent = eternityUI.gameObject.transform.Find("EternityUI").gameObject;
        GameObject go = CreateUI(assetname,parent,isShow,initdata,resetOffset);
        UIUtils.WorldPosToUIAnchoredPosition(worldPos,go.GetComponent<RectTransform>());
        return go.GetComponent<UGUI_Base>();
    }

    /// <summary>
    /// 隐藏EternityUI
    /// </summary>
    /// <param name="assetname"></param>
    public void HideEternityUI(string assetname)
    {
        
    }
    
    /// <summary>
    /// 生成一个ui在ui根节点下
    /// </summary>
    /// <param name="uiname">ui的名字（string）</param>
    /// <returns></returns>
    Window_Base_UGUI CreateUI(string uiname, object initdata = null, bool isHide = false)
    {
        // uiname is a path under a Resources folder. A failed load logs an error and returns null
        // without registering anything.
        GameObject uiprefab = Resources.Load<GameObject>(uiname);
        if (uiprefab != null)
        {
            return _CreateUI(uiname, uiprefab, initdata, isHide);
        }
        Debug.LogError("没有加载到资源" + uiname);

        return null;
    }

    /// <summary>
    /// The order is: parent to the UI root, clear sizeDelta, strip (Clone) so GetUI can match the
    /// prefab name, add a canvas, register on top, and only then hide if asked, because Dic_Hide
    /// ignores unregistered windows.
    /// </summary>
    private Window_Base_UGUI _CreateUI(string uiname, GameObject uiprefab, object initdata, bool isHide = false)
    {
        GameObject go = Instantiate(uiprefab);
        go.layer = LayerMask.NameToLayer("UI");
        Transform t = go.transform;

        // Passing false keeps the prefab's local layout instead of preserving its world position.
        t.SetParent(UIUtils.GetUGUIRoot().transform, false);
        t.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;

        Window_Base_UGUI ui = go.GetComponent<Window_Base_UGUI>();
        go.name = go.name.Replace("(Clone)", string.Empty);
        if (ui == null)
        {
            Debug.LogErrorFormat("{0} 必须挂一个Window_Base的组件", go.name);
        }

        UIUtils.addCanvas(ui);

        Dic_Add(ui);
        // A window created hidden goes to the bottom and gets no initdata here; ShowUI supplies
        // data when the window is reused.
        if (isHide)
        {
            ui.Hide();
            Dic_Hide(ui);
            return ui;
        }
        ui.InitData(initdata);
        return ui;
    }
}
