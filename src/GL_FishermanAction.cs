/*
 * Plays the fisherman's animator states for idle, casting and reeling in, and shows or hides the
 * water ripple to match. Reeling in also hides the ripple for 0.7 seconds through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GL_FishermanAction : MonoBehaviour
{
    /// <summary>
    /// 动画
    /// </summary>
    [GL_Name("渔夫动画")]
    public Animator _animator;

    /// <summary>
    /// 水圈的动画
    /// </summary>
    public GameObject _ripple;

    /// <summary>
    /// 待机
    /// </summary>
    public void Play_Idle()
    {
        _animator.Play("idle");
        _ripple.SetActive(true);
    }

    /// <summary>
    /// 甩杆
    /// </summary>
    public void Play_Fishing()
    {
        _animator.Play("throw");
        _ripple.SetActive(false);
    }


    /// <summary>
    /// 收竿
    /// </summary>
    public void Play_FulcrumBar()
    {
        _animator.Play("collect");
        StartCoroutine(Wait());
    }

    public IEnumerator Wait() 
    {
        //水花动画
        _ripple.SetActive(false);
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the ripple stays hidden.
        yield return new WaitForSeconds(0.7f);
        _ripple.SetActive(true);
    }
}
