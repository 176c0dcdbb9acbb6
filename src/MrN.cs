using UnityEngine;
using UnityEngine.UI;
using System;

public class MrN : MonoBehaviour
{
    // 广告action
    public static MrN instance;

    public Action action1;



    public static MrN GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("MrN").AddComponent<MrN>();           // 实例化脚本对象
            return instance;                // 返回脚本唯一实例

        }
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        if (instance != null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

    }

    public void ShowRewardAD(string AD, Action present = null)
    {
        if (AD == "AD1")
        {
            action1 = present;
        }
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("ShowRewardAD", AD);
        }
#endif
    }
    void Present(string AD)
    {
        if (AD == "AD1")
        {
            if (action1 != null)
            {
                action1();
            }
        }
    }



    public void ShowYinsi()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("showPrivacy", "");
        }
#endif
    }
    public void Login()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("login");
        }
#endif
    }

    public void Yes(string str)
    {
        PlayerPrefs.SetString("yszcYes", "Yes");
    }
}
