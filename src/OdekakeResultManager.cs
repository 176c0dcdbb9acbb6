using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class OdekakeResultManager : UniqueObject<OdekakeResultManager>
{
    public Text storyWindow; //ストーリーウィンドウ
    public bool isTutorial;
    private string storyKey;

    // 最後に記録されたおでかけの結果を用意する
    public void InitResult(bool tutorial)
    {
        List<string> log = UniqueObject<OdekakeManager>.instance.eventLog;
        isTutorial = tutorial;
        storyKey = log[log.Count - 1];
    }

    public void SetStoryWindow(object parent)
    {
        storyWindow.text = UniqueObject<LocalizeManager>.instance.GetString(storyKey);
        storyWindow.gameObject.SetActive(true);
    }
}
