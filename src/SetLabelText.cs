/*
 * Writes textID unchanged into this object's UILabel at Start, so the ID itself is shown as the
 * text.
 */
using UnityEngine;

public class SetLabelText : MonoBehaviour
{
	public string textID;
	
	void Start () {
		UILabel label = GetComponent(typeof(UILabel)) as UILabel;
		label.text = textID;
	}
}
