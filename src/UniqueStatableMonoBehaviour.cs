/*
 * Stateful base that keeps the most recently woken instance in a static field, replacing any
 * earlier one rather than destroying it. On destroy, it clears that field only if the field still
 * points to this object. Instance uses Unity's bool conversion, so a destroyed object reads as
 * null.
 */
using UnityEngine;

/// <summary>
/// シーンに1つのみ存在可能で、状態を持つMonoBehaviourの基底クラス
/// </summary>
public class UniqueStatableMonoBehaviour<T> : StatableMonoBehaviour where T : UniqueStatableMonoBehaviour<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance)
            {
                return instance;
            }

            return default(T);
        }

        private set { instance = value; }
    }

    protected virtual void Awake()
    {
        instance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            Instance = null;
        }
    }
}
