/*
 * Forces an immediate layout rebuild of this object's RectTransform at Start, again every frame,
 * and whenever Refresh is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshLayout : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	    if (GetComponent<RectTransform>()!=null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        }
	}

    // Update is called once per frame
    void Update()
    {
        // Rebuilding every frame keeps sizes current, but it costs a full layout pass per frame.
        if (GetComponent<RectTransform>() != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        }
    }
    public void Refresh()
    {
        if (GetComponent<RectTransform>() != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        }
    }
}
