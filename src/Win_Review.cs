/*
 * A rating prompt: close hides the window, while support and stars both open
 * GL_ConstData.GetGameURL() and then hide it; Refresh and update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Win_Review : Window_Base_UGUI
{
    public Win_Review()
    {
    }

    public override void Refresh()
    {
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons(new string[] { "btn_close", "btn_support", "btn_stars" });
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<Button>("btn_close"))
        {
            UGUIManager.Instance.HideUI(this);
        }
        else if (go == getUIGameObject<Button>("btn_support"))
        {
            // Support and stars behave identically; each hides the window right after opening the
            // page.
            Application.OpenURL (GL_ConstData.GetGameURL());
            UGUIManager.Instance.HideUI(this);
        }
        else if (go == getUIGameObject<Button>("btn_stars"))
        {
            Application.OpenURL ( GL_ConstData.GetGameURL() );
            UGUIManager.Instance.HideUI(this);
        }
    }
}
