/*
 * Bomb prompt window. Its single button fires a bomb from the button's screen position, sets
 * Time.timeScale back to 1, and closes the window.
 */
using UnityEngine;
using UI;

public class Win_BombTip : Window_Base_UGUI
{

    public Win_BombTip() { }
  
    
    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons("btn_bomb");
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_bomb"))
        {
            // The button's world position is converted to screen coordinates with the UI camera.
            // Without that camera no bomb is fired, but the window still closes.
            Vector3 pos = getUIGameObject<UnityEngine.UI.Button>("btn_bomb").transform.position;
            Camera cam = UIUtils.GetUGUICam();
           
            if (cam != null)
            {
                Mono_Singleton<GL_Game>._instance._fisherman.ReceiveBomb(cam.WorldToScreenPoint(pos));
                Time.timeScale = 1f;
                Debug.Log("using bomb!!!");
            }
            UGUIManager.Instance.CloseUI(this);
        }
    }
}
