/*
 * Window that only registers its g_eternity object and has no refresh, update or button logic.
 */
using UnityEngine;
using UI;

public class Win_Eternity : Window_Base_UGUI
{
    public Win_Eternity() { }
    
    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistGameObjects("g_eternity");
    }



}
