/*
 * Generic base that gives a component type one shared static instance. Instance returns the cached
 * object or searches loaded scenes with FindObjectOfType, and logs a warning when none is found.
 * Awake registers the first instance through CheckInstance, and a later duplicate has its
 * component destroyed. A subclass that overrides Awake must call base.Awake to be registered.
 */
using UnityEngine;

/// <summary>
/// シーンに1つのみインスタンス化できるオブジェクトの基礎クラス
/// </summary>
/// <typeparam name="T">新規クラス名</typeparam>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    /// クラスのインスタンスが既に作成されているか確認します<br />
    /// インスタンスの取得は、Instanceから行います
    protected static T instance;

    /// <summary>
    /// クラスのインスタンスを取得します
    /// </summary>
    public static T Instance
    {
        get
        {
            //インスタンスがまだ作成されていないなら、シーン中から探してくる
            if (instance == null)
            {
                // This lazy search lets Instance work before the object's own Awake has run, and
                // the result is cached for later calls.
                instance = (T)FindObjectOfType(typeof(T));

                //それでも見つからないなら、エラーを吐く
                if (instance == null)
                {
                    Debug.LogWarning(typeof(T) + "is nothing");
                }
                return instance;
            }
            else
            {
                return instance;
            }
        }
    }

    /// <summary>
    /// シーン内でただ1つのインスタンスである事を確認します
    /// </summary>
    protected virtual void Awake()
    {
        //他のGameObjectにアタッチされているか調べます
        //アタッチされている場合は破棄します。
        CheckInstance();
    }
    /// <summary>
    /// シーン内でただ1つのインスタンスである事を確認します
    /// </summary>
    /// <returns>他のGameObjectにアタッチされているか</returns>
    protected bool CheckInstance()
    {
        //nullの場合はこれがはじめて作成されたインスタンスであるので
        //nullならtrueを返します
        if (instance == null)
        {
            //戻り値はGameObject型ではないので _instance にキャストします
            //トップレベルのGameOobjectにキャストすると親のGameObjectごとすべて破棄されます
            instance = (T)this;
            return true;
        }
        //自分がインスタンスの場合はnull以外でもtrueを返します
        else if (Instance == this)
        {
            // This is reached when Instance already refers to this object, for example after an
            // earlier search found it before its Awake ran.
            return true;
        }

        //破棄対象はカレントオブジェクトです
        Debug.LogError("SingletonMonoBehavior Destroy");
        // Only this component is destroyed; its GameObject and other components remain.
        Destroy(this);
        return false;
    }
}
