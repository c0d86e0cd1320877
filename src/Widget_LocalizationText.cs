/*
 * Switches a UI Text between its authored content and the Chinese text, font, size and colour set
 * in the Inspector. On its first Start it takes a one-time snapshot of the Text's current values,
 * fills in a default Chinese font and size, applies the language held in core data, and subscribes
 * to the language-change event. OnDestroy unsubscribes it again. The context-menu tests call Start
 * first so the snapshot exists before they switch language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Widget_LocalizationText : MonoBehaviour
{
    [Tooltip("中文文本")]
    public string strCN;

    [Tooltip("中文字体")]
    public Font fontCN;

    [Tooltip("中文字体大小")]
    public int fontSizeCN;

    [Tooltip("中文字体颜色")]
    public Color fontColor;

    private Text text;

    private string saveStr;

    private Font saveFont;

    private int saveFontSize;

    private Color saveFontColor;

    private void Start()
    {
        // Because text is set here, the snapshot is taken only once, so repeated Start calls from
        // the test menu items never overwrite the saved values with Chinese ones.
        if (text == null)
        {
            text = GetComponent<Text>();
            saveStr = text.text;
            saveFont = text.font;
            saveFontSize = text.fontSize;
            saveFontColor = text.color;

            // A font set in the Inspector is kept; otherwise the Chinese font is loaded.
            if (fontCN == null)
            {
                fontCN = Resources.Load<Font>("ui/Font/SourceHanSansCN-Heavy");
            }
            if (fontSizeCN == 0)
            {
                // A zero Chinese size falls back to the original size, so a 24-point Text stays at
                // 24 in Chinese.
                fontSizeCN = saveFontSize;
            }
        }

        ChangeLanguage(Mono_Singleton<GL_CoreData>._instance.Language);


        Mono_Singleton<GL_GameEvent>._instance.RegisterEvent(EEventID.EID_ChangeLanguage, Event_ChangeLanguage, false);
    }

    public void OnDestroy()
    {
        Mono_Singleton<GL_GameEvent>._instance.UnregisterEvent(EEventID.EID_ChangeLanguage, Event_ChangeLanguage, false);
    }

    public void Event_ChangeLanguage(EventParam param)
    {
        // The raised parameter must be an EventParam<ELanguage>, or the cast yields null.
        EventParam<ELanguage> languageParam = param as EventParam<ELanguage>;
        ChangeLanguage(languageParam._param);
    }

    /// <summary>
    /// Empty strings, zero sizes, null fonts and a clear Chinese colour keep what is already shown.
    /// </summary>
    private void ChangeLanguage(ELanguage lan)
    {
        if (lan == ELanguage.EN)
        {
            if (saveStr != null && saveStr.Length > 0)
                text.text = saveStr;

            if (saveFontSize != 0)
                text.fontSize = saveFontSize;

            if (saveFont != null)
                text.font = saveFont;

            // Unlike the other saved values, the colour is restored unconditionally.
            text.color = saveFontColor;
        }

        if (lan == ELanguage.CN)
        {
            if (strCN != null && strCN.Length > 0)
                text.text = strCN;

            if (fontSizeCN != 0)
                text.fontSize = fontSizeCN;

            if (fontCN != null)
                text.font = fontCN;

            // A colour with zero alpha, such as the default (0,0,0,0) left unset in the Inspector,
            // counts as not set.
            if (fontColor.a > 0)
                text.color = fontColor;
        }
    }

    [ContextMenu("Test_CH")]
    void Test_CH()
    {
        Start();
        ChangeLanguage(ELanguage.CN);
    }

    [ContextMenu("Test_EN")]
    void Test_EN()
    {
        Start();
        ChangeLanguage(ELanguage.EN);
    }
}
