/*
 * Subscription window that puts the game in the Advert state whenever it is refreshed and sets
 * WaterUp when destroyed. One button starts a subscription purchase and the other closes the
 * window.
 */
using UnityEngine;
using UI;

public class Win_BuyVIP : Window_Base_UGUI
{

    public Win_BuyVIP() { }
    
    public override void Refresh()
    {
        //设置目前状态为观看广告
        Mono_Singleton<GL_Game>._instance.GameState = EGameState.Advert;
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons("btn_share", "btn_close");
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_share"))
        {
            // The window stays open after a purchase starts; only btn_close closes it.
            Mono_Singleton<GL_Game>._instance.BuySubscribe();
            Debug.Log("订阅!!!!!!!");
        }
        else if (go == getUIGameObject<UnityEngine.UI.Button>("btn_close"))
        {
            UGUIManager.Instance.CloseUI(this);
        }
    }

    public override void ondestroy()
    {
        //恢复目前状态为观看上浮
        Mono_Singleton<GL_Game>._instance.GameState = EGameState.WaterUp;
    }

    

}
