/*
 * Sets this Text's RectTransform width to its preferred width once, in Awake, and keeps the
 * height.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UGUI_AutoTextWidth : MonoBehaviour
{
	public void Awake ()
	{
		Text textField = GetComponent<Text>();
		RectTransform transform = GetComponent<RectTransform>();

		if (textField && transform)
		{
			transform.sizeDelta = new Vector2(textField.preferredWidth, transform.sizeDelta.y);
		}
	}
	

}
