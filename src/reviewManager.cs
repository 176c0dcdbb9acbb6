using UnityEngine;

/// <summary>
/// ShowReview is empty, so calling it currently has no effect.
/// </summary>
public class reviewManager : UniqueObject<reviewManager>
{

    protected override void OnAwake()
    {
    }
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void ShowReview()
    {
    }
}
