using UnityEngine;

public class FillBG_Camera : MonoBehaviour
{
	void Start ()
	{
		// Setting this to half the screen height makes one world unit one pixel. For example, 1920
		// pixels tall gives a size of 960.
		GetComponent <Camera> ().orthographicSize = Screen.height / 2f;
	}
}
