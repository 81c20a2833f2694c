using UnityEngine;
using System.Runtime.InteropServices;

public class AdvertiseModule : SingletonMonoBehaviour<AdvertiseModule>
{
    static AndroidJavaObject module = null;

#if UNITY_IOS

    [DllImport ("__Internal")]
    private static extern System.IntPtr AdvertiseModule_Create();
    
    [DllImport ("__Internal")]
    private static extern void AdvertiseModule_showHouseBanner(System.IntPtr module, bool show);

    [DllImport ("__Internal")]
    private static extern void AdvertiseModule_showRectangle(System.IntPtr module, bool show);

    [DllImport ("__Internal")]
    private static extern void AdvertiseModule_rotateRectangle(System.IntPtr module);

    static System.IntPtr objcPtr = System.IntPtr.Zero;
#endif

    private AdvertiseModule(){}

    void Start(){
        DontDestroyOnLoad(this.gameObject);
    }

    public void StartModule()
    {
#if UNITY_IOS
        if (objcPtr == System.IntPtr.Zero) {
            objcPtr = AdvertiseModule_Create();
        }
#endif
        try
        {
            if (module == null)
            {
                using (var cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                        {
                            using (var cls_AdvertiseModule = new AndroidJavaClass("com.meldalor.unity.AdvertiseModule_"))
                            {
                                module = cls_AdvertiseModule.CallStatic<AndroidJavaObject>("getInstance_", context);
                            }
                        }
                    }
                }
            }
        }catch(AndroidJavaException e)
        {
            //error message
            Debug.LogError (e.Message);
        }
    }

    /// <summary>
    /// ハウスバナー広告の表示、非表示
    /// Display and hide house banner ad
    /// </summary>
    public void showHouseBanner(bool show){
        if (module != null)
        {
            module.Call("showHouseBanner", show);
        }

#if UNITY_IOS
		if (objcPtr != System.IntPtr.Zero) {
            AdvertiseModule_showHouseBanner(objcPtr, show);
		}
#endif
    }

    /// <summary>
    /// 矩形バナー広告の表示、非表示
    /// Display and hide rectangle banner ad
    /// </summary>
    public void showRectangle(bool show){
        if (module != null)
        {
            module.Call("showRectangle", show);
        }

#if UNITY_IOS
		if (objcPtr != System.IntPtr.Zero) {
            AdvertiseModule_showRectangle(objcPtr, show);
		}
#endif        
    }

    public void rotateRectangle() {
        if (module != null)
        {
            module.Call("rotateRectangle");
        }
#if UNITY_IOS
		if (objcPtr != System.IntPtr.Zero) {
            AdvertiseModule_rotateRectangle(objcPtr);
		}
#endif
    }
}
