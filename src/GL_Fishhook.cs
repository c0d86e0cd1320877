using UnityEngine;

/// <summary>
/// 鱼钩
/// </summary>
public class GL_Fishhook : MonoBehaviour {
    
    /// <summary>
    /// 鱼钩的碰撞组件
    /// </summary>
    public Collider2D _collider;
    /// <summary>
    /// 如果钩中有鱼则显示这个物体
    /// </summary>
    public GameObject _hangFish;

    /// <summary>
    /// 可用于控制钓到鱼后，收回的时候鱼钩不触发鱼的事件 或者省性能
    /// </summary>
    /// <param name="set"></param>
    public void SetCollider(bool set) 
    {
        _collider.enabled = set;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        //检查有没有满，在更改钓鱼状态的时候 完成前
        if (GL_Game._instance._fisherman.IsFishhookMax())
        {
            // Checking for a full hook first stops further triggers in the same frame from adding
            // catches before rising begins.
            return;
        }
        
        if (collision.transform.parent != null)
        {
            // The collider belongs to a child object, so the fish component is looked up on its
            // parent.
            GL_Fish fish = collision.transform.parent.GetComponent<GL_Fish>();
            //有鱼,且鱼没死,调用主类的方法
            if (fish != null && fish.IsCaught())
            {
                GL_Game._instance.CatchOnefish(fish);
            }
        }

    }
}
