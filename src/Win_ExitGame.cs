/*
 * Exit confirmation window that passes both choices to GL_Game: btn_close cancels and btn_open
 * exits.
 */
using UnityEngine;
using UI;

public class Win_ExitGame : Window_Base_UGUI
{

    public Win_ExitGame() { }
    
    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons("btn_close", "btn_open");
    }

    /// <summary>
    /// Neither branch of this handler closes the window itself.
    /// </summary>
    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_close"))
        {
            Mono_Singleton<GL_Game>._instance.ClickCancel();
        }
        else if (go == getUIGameObject<UnityEngine.UI.Button>("btn_open"))
        {
            Mono_Singleton<GL_Game>._instance.ClickExit();
        }
    }

}
