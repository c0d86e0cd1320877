using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each click on the Button of this object toggles root's local position between startTarget and
/// endTarget.
/// </summary>
public class UI_PartMove : MonoBehaviour
{
    [Tooltip("移动的目标点")]
    public Vector2 endTarget;
    [Tooltip("移动的初始点")]
    public Vector2 startTarget;

    [Tooltip("移动速度")]
    public float moveSpeed;
    [Tooltip("移动主体")]
    public GameObject root;
    Button btn;

    bool isOpen;
    bool isMove;
    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();

        if (btn == null)
        {
            Debug.LogError("you need hand on a button !");
            return;
        }
        btn.onClick.AddListener(() => {

            Do();
          
        });
        if (root==null)
        {
            Debug.LogError("you need assign a root");
        }
    }

    void Do()
    {
        // isOpen starts false, so the first click moves to endTarget. A move still running is
        // stopped, so only one coroutine writes the position.
        StopAllCoroutines();
        isOpen=!isOpen;
        isMove = true;
        if (isOpen)
        {
          StartCoroutine(MoveObject_Speed(startTarget, endTarget, moveSpeed));
        }
        else
        {
          StartCoroutine(MoveObject_Speed(endTarget, startTarget, moveSpeed));
        }    

    }


    // Update is called once per frame
    void Update()
    {
      
    }


    /// <summary>
    /// Moves over time seconds. Lerp clamps its fraction, so the last frame lands exactly on
    /// endPos.
    /// </summary>
    IEnumerator MoveObject_Time(Vector3 startPos, Vector3 endPos, float time)
    {
        float dur = 0.0f;
        
        while (dur <= time)
        {

            dur = dur + Time.deltaTime;
            root.transform.localPosition = Vector3.Lerp(startPos, endPos, dur / time);
            yield return null;
      
        }
    }

    /// <summary>
    /// Speed is in local units per second. For example, a distance of 200 at speed 400 takes 0.5 s.
    /// The clamped Lerp puts the final frame on endPos.
    /// </summary>
    IEnumerator MoveObject_Speed(Vector3 startPos, Vector3 endPos, float speed)
    {
        float startTime = Time.time; // Time.time contains current frame time, so remember starting point

        float length = Vector3.Distance(startPos, endPos);
        float frac = 0;
        while (frac <=1)

        
        {
            float dist = (Time.time - startTime) * speed;

            frac = dist / length;
            root.transform.localPosition = (Vector3.Lerp(startPos, endPos, frac));

            yield return null;
        }
    }

}
