using UnityEngine;

// シーンに一つだけ置くコンポーネントの基底。Awake で instance を設定する
public class UniqueObject<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance;

    void Awake()
    {
        instance = this as T;
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
