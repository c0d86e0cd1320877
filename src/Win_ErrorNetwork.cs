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
    /// Hiding keeps the window registered, so a later ShowUI reuses it. "btn_close" only hides it;
    /// "btn_open" opens the device's settings, then hides it.
    /// </summary>
    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_close"))
        {
            Close();
        } else if (go == getUIGameObject<UnityEngine.UI.Button>("btn_open"))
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
