/*
 * On wake, scales this object to the screen's pixel width and height.
 */
using UnityEngine;

public class FillBG : MonoBehaviour
{
	void Awake ()
	{
		transform.localScale = new Vector3 (Screen.width, Screen.height, 1f);
	}
}
