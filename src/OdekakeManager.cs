using UnityEngine;
using System.Collections.Generic;

public class OdekakeManager : UniqueObject<OdekakeManager>
{
    public int nextPlace = -1; //次に行く場所 (-1: 家にいる)
    public List<string> eventLog = new List<string>(); //おでかけの出来事 (ストーリーのキー)

    public bool isOut()
    {
        return nextPlace != -1;
    }

    public int GetNextPlace()
    {
        return nextPlace;
    }

    public void CreateEventLog_tutorial()
    {
        eventLog.Add("STORY_TUTORIAL");
    }
}
