using UnityEngine;
using UI;

public class Win_ErrorNetwork : Window_Base_UGUI
{

    public Win_ErrorNetwork() { }
    

    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons("btn_close","btn_open");
    }

    /// <summary>
    /// Hiding keeps the window registered, so a later ShowUI reuses it. Only "btn_close" and
    /// "btn_open" are registered.
    /// </summary>
    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_close"))
        {
            Close();
        } else if (go == getUIGameObject<UnityEngine.UI.Button>("btn_support"))
        {
            Mono_Singleton<GL_SDK>._instance.OpenSettings();
            UGUIManager.Instance.HideUI(UI_Path.Win_ErrorNetwork);
        }
    }

    void Close()
    {
        UGUIManager.Instance.HideUI(UI_Path.Win_ErrorNetwork);
    }
}
