using UnityEngine;
using System.Collections.Generic;

public class coinManager : UniqueObject<coinManager>
{
    public List<GameObject> coins = new List<GameObject>(); //飛んでいるコイン

    public void Remove(GameObject coin)
    {
        coins.Remove(coin);
    }
}
