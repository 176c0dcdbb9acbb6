/*
 * In debug builds only, while the Text is active, shows PlaceManager's name for OdekakeManager's
 * next place when isOut is true, or a fixed message otherwise. Release builds leave the text
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class nextPlaceTest : MonoBehaviour {

    public Text nextPlace;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Debug.isDebugBuild && nextPlace.gameObject.activeSelf)
        {
            if(UniqueObject<OdekakeManager>.instance.isOut())
            {
                nextPlace.text = UniqueObject<PlaceManager>.instance.GetName(UniqueObject<OdekakeManager>.instance.GetNextPlace());
            }
            else
            {
                nextPlace.text = "お出かけしてない";
            }
        }
    }
}
