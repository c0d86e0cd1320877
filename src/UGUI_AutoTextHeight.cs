/*
 * Sizes this Text's RectTransform to its preferred height and the parent to that height plus 10.
 * It runs again from Update whenever the text changes, in the editor as well.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UGUI_AutoTextHeight : MonoBehaviour
{
	public void Awake ()
	{
		Text textField = GetComponent<Text>();
		RectTransform transform = GetComponent<RectTransform>();
		// An object with no parent throws here, before the null check below.
		RectTransform parentTransform = transform.parent.GetComponent<RectTransform>();

		if (textField && transform)
		{
			transform.sizeDelta = new Vector2(transform.sizeDelta.x, textField.preferredHeight);
			parentTransform.sizeDelta = new Vector2(parentTransform.sizeDelta.x, textField.preferredHeight+10);
		}
	
	}

	private string text;
	
	public void Update()
	{
		// The cached text starts as null, so the first Update always resizes.
		if (text != GetComponent<Text>().text)
		{
			text = GetComponent<Text>().text;
			Awake();
		}
	}
}
