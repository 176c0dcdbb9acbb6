using UnityEngine;

public class PlaceManager : UniqueObject<PlaceManager>
{
    public string GetName(int place)
    {
        return UniqueObject<LocalizeManager>.instance.GetString("PLACE_" + place);
    }
}
