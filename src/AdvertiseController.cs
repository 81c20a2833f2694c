/*
 * Keeps one persistent controller for two ad paths. The first is a house ad module that is loaded
 * from a prefab on the first TryManualInit. The second is the interstitial and banner utility,
 * which TryInitAdfurikun loads. Each public method does nothing until its path has been set up.
 */
using UnityEngine;

public class AdvertiseController : SingletonMonoBehaviour<AdvertiseController>
{
    private AdfurikunUtility adfurikun;

    private AdvertiseModule module;

    protected override void Awake()
	{
		base.Awake();

        DontDestroyOnLoad(this.gameObject);
        gameObject.name = "AdvertiseController";
    }

    /// <summary>
    /// 手動で広告モジュールを起動する
    /// アプリエントリーポイント直後で一回出力される
    /// </summary>
    public void TryManualInit()
    {
        // The module is created only once, and every call, including the first, then hides the
        // rectangle ad.
        if (!module)
        {
            //モジュール
            InitAdvertiseModule();
        }
        module.showRectangle(false);
    }

    public void ShowHouseBanner(bool show) {
        if(module) {
            module.showHouseBanner(show);
        }
    }

    public void ShowRectangle(bool show) {
        if(module) {
            module.showRectangle(show);
        }
    }

    public void RotateRectangle() {
        if(module) {
            module.rotateRectangle();
        }
    }

    /// <summary>
    /// 広告モジュールで広告を表示する初期化
    /// Resourcesフォルダから読み込んでインスタンシエート
    /// </summary>
    void InitAdvertiseModule()
    {
        // Loads the prefab from Resources through CommonFuncs.Instantiate and calls StartModule at
        // once, so the native side is set up before any show call reaches it.
        GameObject obj =
            CommonFuncs.Instantiate("Prefabs/Advertise/AdvertiseModule", gameObject);
        obj.name = "AdvertiseModule";
        module = obj.GetComponent<AdvertiseModule>();
        module.StartModule();
    }

    // Adfurikun

    public void TryInitAdfurikun(){
        // A second call returns early, and the utility's own Awake also destroys any duplicate
        // instance.
        if (adfurikun)
        {
            return;
        }
        
        GameObject obj =
            Resources.Load("Prefabs/Advertise/AdfurikunUtility") as GameObject;
        GameObject g = UnityEngine.Object.Instantiate(obj);
        g.name = "AdfurikunUtility";
        adfurikun = g.GetComponent<AdfurikunUtility>();
    }

    // インタースティシャル広告を表示する go call intersAd
    public void ShowAdfurikunIntersAd() {
        if(!adfurikun) { return; }
        
        // Passing this GameObject makes the private callbacks below receive the result through
        // SendMessage.
        adfurikun.showIntersAd(gameObject, 0);	// 0= intersad_settingの配列番号 index number of intersad_setting array
    }

    // call back
    private void AdfurikunIntersAdCustomClose(int index){
    }

    private void AdfurikunIntersAdClose(int index){
    }
    private void AdfurikunIntersAdNotDisplayed(int index){
    }

    // バナー広告の表示、非表示 Display, do not display banner advertising
    public void ShowAdfurikunBannerAd(bool visible) {
        if(!adfurikun) { return; }
    
        if(visible) {
            adfurikun.showBannerAd(0);	// 0= bannerAdの配列番号 index number of bannerAd array
        }
        else {
            adfurikun.hideBannerAd(0);	// 0= bannerAdの配列番号 index number of bannerAd array
        }
    }

}
