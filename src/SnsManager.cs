/*
 * Shares a screenshot in three calls. StartCapture asks ScreenShot to capture. OnTakenScreenShot
 * stores the file path and shows the camera window. DoPost hides the window and posts the image
 * with the localized message and app URL. filepath carries the path between the last two calls.
 */
using UnityEngine;
using Pririmex;

public class SnsManager : UniqueObject<SnsManager>
{
    public Canvas refCameraWindow;

    public ScreenShot screenShot;
    public PostSNS postSNS;

    private string filepath;


    protected override void OnAwake()
    {

    }
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartCapture()
    {
        screenShot.StartCapture();
    }

    public void OnTakenScreenShot(string afilepath)
    {
        filepath = afilepath;
        refCameraWindow.gameObject.SetActive(true);
    }

    public void DoPost()
    {
        refCameraWindow.gameObject.SetActive(false);
        postSNS.ShareWithImage(UniqueObject<LocalizeManager>.instance.GetString("SNSPostMessage"), UniqueObject<LocalizeManager>.instance.GetString("AppURL"), filepath);
    }
}
