/*
 * Draws an IMGUI debug console that F12 shows or hides. Its input line sends text commands to the
 * GL_ConsoleOrderManage passed to Init and appends each result to a history label. Five fields at
 * the top right hold money, rod length, hook maximum, offline earnings and bomb count, and the
 * Save button sends them to GL_Game. Update also lets the minus and equals keys change
 * Time.timeScale whether or not the console is shown. Init must be called before a command is
 * sent, because SendOrder calls orderManager directly.
 */
using System;
using UnityEngine;

public class GL_ConsoleOrder : MonoBehaviour
{
    /// <summary>
    /// Working copy of Time.timeScale, read again at the start of every InputUpdate.
    /// </summary>
    float tempTimeScale;

    /// <summary>
    /// 指令管理器
    /// </summary>
    GL_ConsoleOrderManage orderManager;

    /// <summary>
    /// Starts false, so DrawConsole draws nothing until F12 has been pressed once.
    /// </summary>
    private bool isOpenConsole;

    public GUIStyle inputBoxStyle;
    public GUIStyle textStyle;
    public GUIStyle tipsBoxStyle;

    /// <summary>
    /// These two flags only choose the labels of the second and third right-hand buttons.
    /// </summary>
    private bool isOpen;
    private bool isTest;

    /// <summary>
    /// Text of the five right-hand fields, kept between frames and parsed only when Save is
    /// pressed.
    /// </summary>
    private string _money;
    private string _length;
    private string _strength;
    private string _earnings;
    private string _bomb;

    [Header("时间缩放,变化系数")]
    public float timeAddRatio = 0.5f;

    private string inputBox = string.Empty;
    private string showBox = string.Empty;
    private string tipsBox = string.Empty;
    private string leftTipsBox = string.Empty;

    private int padding = 5;

    [Range(0.3f, 1f)]
    public float Height = 0.5f;
    [Tooltip("提示")]
    [Range(0.3f, 1f)]
    public float Width = 0.5f;
    public int FontSize = 14;
    [Range(0f, 1f)]
    public float BackgroundOpacity = 0.2f;
    /// <summary>
    /// Components are given on a 0–255 scale and divided by 255 to get Unity's 0–1 range;
    /// InitStyles then replaces the alpha with BackgroundOpacity.
    /// </summary>
    public Color BackgroundColor = new Color(249f, 133f, 9f) / 255f;

    /// <summary>
    /// These starting rects use the screen size at construction; DrawConsole rebuilds the input,
    /// history and tips rects before each draw.
    /// </summary>
    private Rect inputPosition = new Rect(10f, Screen.height - 150f, 200f, 30f);
    private Rect showPosition = new Rect(10f, Screen.height / 2f, 200f, Screen.height / 2f - 140f);
    private Rect tipsPosition = new Rect(Screen.width - 100, -160f, 50f, 200f);
    private Rect leftTipsPosition = new Rect(10f, 10f, 100f, Screen.height / 2f);
    /// <summary>
    /// rightTipsPosition is only set here, so the right-hand controls keep the screen width from
    /// when the component was created. The other rects are rebuilt every draw.
    /// </summary>
    private Rect rightTipsPosition = new Rect(Screen.width - 80, 10f, 60f, 25f);

    public GL_ConsoleOrderManage OrderManager
    {
        get { return orderManager; }
    }

    private void Start()
    {
        InitStyles();
    }

    public void Init(GL_ConsoleOrderManage manager)
    {
        orderManager = manager;
    }

    void InitStyles()
    {
        // A 1×1 texture filled with the background colour and opacity serves as the input box
        // background. All three styles are rebuilt here in Start, replacing any that were set in
        // the Inspector.
        Texture2D backgroundTexture = new Texture2D(1, 1);
        BackgroundColor.a = BackgroundOpacity;
        backgroundTexture.SetPixel(0, 0, BackgroundColor);
        backgroundTexture.Apply();

        inputBoxStyle = new GUIStyle();
        inputBoxStyle.normal.background = backgroundTexture;
        inputBoxStyle.normal.textColor = Color.white;
        inputBoxStyle.wordWrap = false;
        inputBoxStyle.fontSize = FontSize;
        inputBoxStyle.padding = new RectOffset(padding, padding, padding, padding);

        textStyle = new GUIStyle();
        textStyle.fontSize = FontSize;
        textStyle.normal.textColor = Color.white;
        textStyle.alignment = TextAnchor.LowerLeft;

        tipsBoxStyle = new GUIStyle();
        tipsBoxStyle.fontSize = FontSize;
        tipsBoxStyle.normal.textColor = Color.white;
        tipsBoxStyle.alignment = TextAnchor.UpperLeft;
    }

    private void OnGUI()
    {
        DrawConsole();
    }

    #region callback
    /// <summary>
    /// 按键调整时间缩放
    /// </summary>
    void InputUpdate()
    {
        // The step depends on the current scale. At or below 1, minus halves it (1 → 0.5 → 0.25);
        // above 1 it subtracts timeAddRatio (2 → 1.5 with 0.5). Equals always adds timeAddRatio,
        // and the result is clamped to 0–100.
        tempTimeScale = Time.timeScale;
        if (Input.GetKeyDown(KeyCode.Minus))
        {
            if (1 >= tempTimeScale)
            {
                tempTimeScale /= 2;
            }
            else
            {
                tempTimeScale -= timeAddRatio;
            }

        }
        if (Input.GetKeyDown(KeyCode.Equals))
        {
            tempTimeScale += timeAddRatio;
        }
        tempTimeScale = Mathf.Clamp(tempTimeScale, 0f, 100f);
        Time.timeScale = tempTimeScale;

    }

    private void DrawTips()
    {
    }

    /// <summary>
    /// 绘制界面
    /// </summary>
    void DrawConsole()
    {
        if (isOpenConsole == false)
        {
            return;
        }

        DrawTips();

        // Rebuilt every frame so the boxes follow the current screen size.
        inputPosition = new Rect(10, Screen.height - 100, 200, 30);
        showPosition = new Rect(10, Screen.height / 2, 200, Screen.height / 2 - 90);
        tipsPosition = new Rect(Screen.width - 250, 20, 240, 400);

        //输入框
        GUI.SetNextControlName("InputBox");
        // The control is named just before this call so the Return and F12 checks below can test
        // whether it has keyboard focus.
        inputBox = GUI.TextField(inputPosition, inputBox, inputBoxStyle);
        //发送过的文本显示在一坨区域
        GUI.Label(showPosition, showBox, textStyle);
        //tips 显示
        GUI.Label(tipsPosition, tipsBox, tipsBoxStyle);


        float y = 10f;

        #region 右上角按钮
        if (GUI.Button(new Rect(rightTipsPosition.x, y, rightTipsPosition.width, rightTipsPosition.height), "保存"))
        {
            SerializableData data = new SerializableData();
            // An empty or never-edited field is saved as 0. Text that is not an integer makes int.Parse
            // throw, and nothing is saved.
            data._totalMoney = int.Parse(!string.IsNullOrEmpty(_money) ? _money : "0");
            data._fishingRodLength = int.Parse(!string.IsNullOrEmpty(_length) ? _length : "0");
            data._fishhookMaxValue = int.Parse(!string.IsNullOrEmpty(_strength) ? _strength : "0");
            data._offlineEarnings = int.Parse(!string.IsNullOrEmpty(_earnings) ? _earnings : "0");
            data._bombNumber = int.Parse(!string.IsNullOrEmpty(_bomb) ? _bomb : "0");

            // All five values are sent together; any field left blank goes as 0.
            GL_Game._instance.RefreshAllData(data);
        }
        y += 50;
        if (GUI.Button(new Rect(rightTipsPosition.x, y, rightTipsPosition.width, rightTipsPosition.height), isOpen ? "爆炸" : "爆炸"))
        {
            // Refreshes the upgrade data, then opens the main game window.
            GL_CoreData._instance.RefreshUpgradeData();
            UGUIManager.Instance.ShowUI(UI_Path.Win_GameMain);
        }
        y += 50;
        if (GUI.Button(new Rect(rightTipsPosition.x, y, rightTipsPosition.width, rightTipsPosition.height), isTest ? "暂停" : "恢复"))
        {

        }
        

        // Each field sits 60 units left of the button column. They are spaced 50 units apart from
        // y = 10, like the buttons.
        _money = GUI.TextField(new Rect(rightTipsPosition.x - 60, 10, 50f, 30f), _money);
        _length = GUI.TextField(new Rect(rightTipsPosition.x - 60, 60, 50f, 30f), _length);
        _strength = GUI.TextField(new Rect(rightTipsPosition.x - 60, 110, 50f, 30f), _strength);
        _earnings = GUI.TextField(new Rect(rightTipsPosition.x - 60, 160, 50f, 30f), _earnings);
        _bomb = GUI.TextField(new Rect(rightTipsPosition.x - 60, 210, 50f, 30f), _bomb);

        #endregion


        // Releasing Return anywhere moves focus to the input box. A Return key event while the box
        // already has focus sends the command.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            GUI.FocusControl("InputBox");

        }
        if (Event.current.isKey && Event.current.keyCode == KeyCode.Return && GUI.GetNameOfFocusedControl() == "InputBox")
        {
            //发送命令
            SendOrder();
        }

        if (Event.current.isKey && Event.current.keyCode == KeyCode.F12 && GUI.GetNameOfFocusedControl() == "InputBox")
        {
            isOpenConsole = !isOpenConsole;
            Debug.Log("~~~控制台状态: " + isOpenConsole);
        }
    }

    void SendOrder()
    {
        // Blank input is ignored, so pressing Return on an empty line adds nothing to the history.
        if (inputBox == string.Empty)
        {
            return;
        }
        //发送单个命令
        bool isSuccess = orderManager.ReceiveOrderSingle(inputBox);

        // Each history line is the command, the send marker and the manager's result, for example
        // "add 5 发送True".
        showBox += inputBox + " 发送" + isSuccess + "\n";
        inputBox = string.Empty;
    }
    #endregion
    /// <summary>
    /// Appends the text as given, without a newline, so callers must add their own line breaks.
    /// </summary>
    public void ShowLabel(string str)
    {
        showBox += str;
    }


    private void Update()
    {
        InputUpdate();
        if (Input.GetKeyUp(KeyCode.F12))
        {
            isOpenConsole = !isOpenConsole;
            Debug.Log("~~~控制台状态: " + isOpenConsole);
        }
    }
}
