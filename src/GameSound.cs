/*
 * Singleton that plays sound effects and background music through a child object "Sound". That
 * object holds one BGM AudioSource, one default effect source and 16 channel sources, all routed
 * to the mixer groups assigned in the inspector. Awake builds the sources and loads every SeNames
 * clip from Resources; the static SeOk-style methods then play those clips by enum key. Effects
 * played without a channel overlap on the default source, while a channel source plays one clip at
 * a time. Awake loads only effects, so the BGM dictionary is filled only through LoadBgm.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

/// <summary>
/// 音を鳴らすクラス
/// </summary>
public class GameSound : SingletonMonoBehaviour<GameSound> {

    /// <summary>
    /// 効果音のグループ
    /// </summary>
    public AudioMixerGroup groupSe;

    /// <summary>
    /// BGMのグループ
    /// </summary>
    public AudioMixerGroup groupBgm;

    /// <summary>
    /// グループ配下のオブジェクト
    /// </summary>
    private GameObject soundObject;

    /// <summary>
    /// ボリューム一杯で事前に決まった効果音を鳴らす。パラメータとかで音量調整が必要な時は新しくメソッドを用意するように
    /// </summary>
    private enum SeNames {
        ok,
        result,
        coin,
        combo,
        jump,
        splash,

        /// <summary>
        /// Count sentinel: the loading loop runs from ok up to but not including MAX, so a new
        /// effect name must go before it.
        /// </summary>
        MAX,
    }

    /// <summary>
    /// 事前に決まったBGM
    /// </summary>
    private enum BgmNames {
        main,

        /// <summary>
        /// Same sentinel role as in SeNames; a new BGM name must go before it.
        /// </summary>
        MAX,
    }

    /// <summary>
    /// 音のタイプ
    /// </summary>
    private enum SoundType {
        Se,
        Bgm,
    }

    /// <summary>
    /// BGMのソースは常に一つ
    /// </summary>
    private AudioSource sourceBgm;

    /// <summary>
    /// チャンネル指定なしで鳴らす効果音のソース
    /// </summary>
    private AudioSource sourceSeDefault;

    /// <summary>
    /// マルチチャンネルで音を鳴らす。とりあえずこの設定以上のチャンネルは使いません
    /// </summary>
    private static readonly int MaxSeChannel = 16;

    /// <summary>
    /// 効果音のソースは複数のチャンネルを持つ
    /// </summary>
    private AudioSource[] sourceSeArray;

    /// <summary>
    /// 効果音データの保管場所
    /// </summary>
    private Dictionary<string, AudioClipData> seDatas = new Dictionary<string, AudioClipData>();

    /// <summary>
    /// BGMのデータの保管場所
    /// </summary>
    private Dictionary<string, AudioClipData> bgmDatas = new Dictionary<string, AudioClipData>();


    /// <summary>
    /// 音データを格納する構造体
    /// </summary>
    private class AudioClipData
    {
        /// <summary>
        /// Resources.Load returns null when no asset exists at the path, and the "as" cast also
        /// yields null for a non-clip asset, so clip may be null with no error raised here.
        /// </summary>
        public AudioClipData(string keyName, string resourceName)
        {
            this.keyName = keyName;
            this.resourceName = "Sounds/" + resourceName;
            this.clip = Resources.Load(this.resourceName) as AudioClip;
        }

        /// <summary>
        /// 私が簡単に管理するための名前
        /// </summary>
        public string keyName;

        /// <summary>
        /// 本体の名前。解析しやすくするため、enumは文字列にしています
        /// </summary>
        public string resourceName;

        /// <summary>
        /// C#、Unity界隈ではクリップと言う場合も多いです
        /// </summary>
        public AudioClip clip;
    }

    ///
    /// Mono関数
    ///

    protected override void Awake() {
        // Returns before any AudioSource is created or any clip is loaded when CheckInstance
        // fails.
        if (!CheckInstance()) {
            return;
        }
        this.name = "GameSound";
        this.sourceSeArray = new AudioSource[MaxSeChannel];

        if (this.soundObject == null) {
            this.soundObject = new GameObject("Sound");
            DontDestroyOnLoad(this.soundObject);
            this.soundObject.transform.SetParent(this.transform);

            this.sourceBgm = this.soundObject.AddComponent<AudioSource>();
            this.sourceBgm.outputAudioMixerGroup = this.groupBgm;
            this.sourceBgm.playOnAwake = false;

            this.sourceSeDefault = this.soundObject.AddComponent<AudioSource>();
            this.sourceSeDefault.outputAudioMixerGroup = this.groupSe;
            this.sourceSeDefault.playOnAwake = false;

            // Each channel has its own AudioSource, so a clip on one channel can be replaced or
            // stopped without touching the others.
            for (int i = 0; i < MaxSeChannel; ++i) {
                this.sourceSeArray[i] = this.soundObject.AddComponent<AudioSource>();
                this.sourceSeArray[i].outputAudioMixerGroup = this.groupSe;
                this.sourceSeArray[i].playOnAwake = false;
            }
        }

        this.SetUpSounds();
    }

    private void SetUpSounds() {
        // 事前に決まっているSE。可読性を上げるため、enumのstring変換を使用しています
        for (int i = (int)SeNames.ok; i < (int)SeNames.MAX; ++i) {
            // For example, SeNames.coin gives the key "coin" and the file "se_coin", which is
            // loaded from "Sounds/se_coin".
            string key = ((SeNames)i).ToString();
            string fileName = "se_" + key;
            this.LoadSe(key, fileName);
        }
    }

    /// <summary>
    /// 引数が効果音の名前。引数呼び出しよりも直感的に実装しやすい
    /// </summary>
    /// <returns>鳴らしたら<see cref="true"/>、失敗したら<see cref="false"/></returns>
    public static bool SeOk() { return Instance.PlaySe(SeNames.ok); }
    /// <summary>
    /// Each wrapper passes no channel, so the effect goes through PlayOneShot on the default
    /// source.
    /// </summary>
    public static bool SeResult() { return Instance.PlaySe(SeNames.result); }
    public static bool SeCoin() { return Instance.PlaySe(SeNames.coin); }
    public static bool SeCombo() { return Instance.PlaySe(SeNames.combo); }
    public static bool SeJump() { return Instance.PlaySe(SeNames.jump); }
    public static bool SeSplash() { return Instance.PlaySe(SeNames.splash); }

    /// <summary>
    /// 鳴らす効果音を読み込み直す
    /// </summary>
    /// <param name="key">他のメソッドから呼び出すときの名前</param>
    /// <param name="resName">拡張子を抜いたファイル名</param>
    private void LoadSe(string key, string resName) {
        // Dictionary.Add throws on a duplicate key, so the old entry is removed first and
        // reloading replaces it.
        if (this.seDatas.ContainsKey(key)) {
            this.seDatas.Remove(key);
        }
        this.seDatas.Add(key, new AudioClipData(key, resName));
    }

    /// <summary>
    /// 任意の効果音を鳴らす
    /// </summary>
    /// <returns>指定された名前の効果音が見つかって鳴らしたら<see cref="true"/>、それ以外<see cref="false"/></returns>
    private bool PlaySe(SeNames se, int channel = -1) {
        // 可読性を上げるため、enumをstringにキャストしています
        string key = se.ToString();
        // An unloaded key is logged as an error and reported with false instead of throwing.
        if (!this.seDatas.ContainsKey(key)) {
            Debug.LogError("PlaySe not exist key : " + key);
            return false;
        }

        AudioClipData data = this.seDatas[key];
        // Channels 0 to 15 use that channel's source and replace any clip already on it. Any other
        // value, including the default -1, uses PlayOneShot on the shared source, so overlapping
        // effects do not cut each other off.
        if (channel >= 0 && channel < MaxSeChannel) {
            AudioSource source = this.GetAudioSource(SoundType.Se, channel);
            source.clip = data.clip;
            source.Play();
        } else {
            AudioSource source = this.GetAudioSource(SoundType.Se);
            source.PlayOneShot(data.clip);
        }
        return true;
    }

    /// <summary>
    /// 効果音を鳴らす。ループする効果音（リズムゲームなど）のために別途メソッドを用意
    /// </summary>
    /// <param name="key">事前に決まった効果音の名前</param>
    /// <param name="channel">設定されているチャンネルを使う</param>
    private bool PlayLoopSe(string key, int channel)
    {
        if (!this.seDatas.ContainsKey(key)) {
            Debug.LogError("PlaySeLoop not exist key : " + key);
            return false;
        }

        // A loop needs a real channel so that StopLoopSe can later stop that exact source;
        // out-of-range values are refused with false.
        if (!(channel >=0 && channel < MaxSeChannel)) {
            Debug.LogError("PlaySeLoop channel value is invalid. key : " + key);
            return false;
        }

        AudioClipData data = this.seDatas[key];
        AudioSource source = this.GetAudioSource(SoundType.Se, channel);
        source.clip = data.clip;
        source.loop = true;
        source.Play();
        return true;
    }

    /// <summary>
    /// ループ効果音にだけ存在する
    /// </summary>
    private void StopLoopSe(int channel)
    {
        // An out-of-range channel falls through GetAudioSource to the default effect source.
        AudioSource source = this.GetAudioSource(SoundType.Se, channel);
        source.Stop();
    }

    /// <summary>
    /// 鳴らすBGMを読み込む
    /// </summary>
    private void LoadBgm(string key, string resName) {
        if (this.bgmDatas.ContainsKey(key)) {
            this.bgmDatas.Remove(key);
        }
        this.bgmDatas.Add(key, new AudioClipData(key, resName));
    }

    /// <summary>
    /// 事前に決まったBGMを鳴らす
    /// </summary>
	bool PlayBgm(BgmNames bgm, bool loop = true)
    {
        string key = bgm.ToString();
        if (!this.bgmDatas.ContainsKey(key)) {
            Debug.LogError("PlayBgm not exist key : " + key);
            return false;
        }

        // There is only one BGM source, so the current track is stopped before its clip is
        // swapped.
        StopBgm();
        AudioClipData data = this.bgmDatas[key];
        AudioSource source = this.GetAudioSource(SoundType.Bgm);
        source.loop = loop;
        source.clip = data.clip;
        source.Play();
        return true;
    }

    /// <summary>
    /// BGMを止める
    /// </summary>
    public static void StopBgm() { Instance.GetAudioSource(SoundType.Bgm).Stop(); }
    
    /// <summary>
    /// BGMが流れているか調べる
    /// </summary>
	public static bool IsBgmPlaying() { return Instance.GetAudioSource(SoundType.Bgm).isPlaying; }

    /// <summary>
    /// 音の種類とチャンネルを指定してAudioSouceを返す
    /// </summary>
    private AudioSource GetAudioSource(SoundType type, int channel = -1) {
        // BGM ignores the channel argument because there is only one BGM source.
        if (type == SoundType.Bgm) {
            return this.sourceBgm;
        }

        // For example, channel 3 returns sourceSeArray[3], while -1 or 16 returns the default
        // effect source.
        if (channel >= 0 && channel < MaxSeChannel) {
            return this.sourceSeArray[channel];
        }

        return this.sourceSeDefault;
    }

}
