using UnityEngine;

public class SaveManager : UniqueObject<SaveManager>
{
    public bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public void Read(string key, ref bool value)
    {
        value = PlayerPrefs.GetInt(key) != 0;
    }

    public void Write(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public void Flush()
    {
        PlayerPrefs.Save();
    }
}
