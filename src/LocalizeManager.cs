using UnityEngine;
using System.Collections.Generic;

public class LocalizeManager : UniqueObject<LocalizeManager>
{
    private Dictionary<string, string> table = new Dictionary<string, string>();

    protected override void OnAwake()
    {
        // Resources/localize.txt: 1行に「キー<TAB>テキスト」
        foreach (string line in Resources.Load<TextAsset>("localize").text.Split('\n'))
        {
            string[] cols = line.TrimEnd('\r').Split('\t');
            if (cols.Length == 2)
            {
                table[cols[0]] = cols[1];
            }
        }
    }

    public string GetString(string key)
    {
        return table[key];
    }
}
