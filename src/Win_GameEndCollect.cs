/*
 * Window with empty refresh, update and setup, so it shows only what its prefab contains.
 */
using UnityEngine;

public class Win_GameEndCollect : Window_Base_UGUI
{

    public Win_GameEndCollect() { }
    
    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    
 

    protected override void InitUI()
    {
    }


}
