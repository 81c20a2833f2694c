/*
 * Checks what the game plays and draws. Each sound effect plays its clip on the second audio
 * source, while the first carries the music. NumberCounter draws a value with one digit image per
 * place from the sprite sheet of the current language. ActivityIndicator shows and hides the
 * handheld indicator in the style it set on waking.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DisplayTests
{
    public DisplayTests() { Engine.Reset(); }

    [Fact]
    public void EachSoundEffectPlaysItsClipOnTheDefaultSourceAndTheMusicStops()
    {
        UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/GameSound"));
        AudioSource[] sources = GameSound.Instance.transform.FindChild("Sound").gameObject.GetComponents<AudioSource>();

        Assert.True(GameSound.SeOk() && GameSound.SeResult() && GameSound.SeCoin() && GameSound.SeCombo()
            && GameSound.SeJump() && GameSound.SeSplash());

        Assert.Equal(new[] { "se_ok", "se_result", "se_coin", "se_combo", "se_jump", "se_splash" },
            sources[1].playedClips.Select(c => c.name));
        // Source 0 is the music source: playing it makes IsBgmPlaying true, and StopBgm stops it.
        sources[0].clip = sources[1].playedClips[0];
        sources[0].Play();
        Assert.True(GameSound.IsBgmPlaying());
        GameSound.StopBgm();
        Assert.False(GameSound.IsBgmPlaying());
    }

    static Image[] Counter(out NumberCounter counter)
    {
        // The digit images exist before NumberCounter is added and the root is woken, so the
        // counter finds all four.
        GameObject root = Engine.InactiveRoot("Score");
        Image[] images = Enumerable.Range(0, 4).Select(i => Engine.Child(root, "Digit " + i).AddComponent<Image>()).ToArray();
        counter = root.AddComponent<NumberCounter>();
        root.SetActive(true);
        return images;
    }

    /// <summary>
    /// A transparent digit counts as blank; otherwise the digit is the part of the sprite name
    /// after its prefix.
    /// </summary>
    static string Shown(Image image) { return image.color.a == 0f ? "" : image.sprite.name.Replace("pin_num_", ""); }

    [Fact]
    public void ANumberIsDrawnWithDigitSpritesOnesDigitLast()
    {
        NumberCounter counter;
        Image[] images = Counter(out counter);

        counter.SetValue(1205);
        Assert.Equal(new[] { "1", "2", "0", "5" }, images.Select(Shown));
        counter.SetValue(7);
        // Leading zeros are blank unless showZero is set.
        Assert.Equal(new[] { "", "", "", "7" }, images.Select(Shown));
        counter.showZero = true;
        counter.SetValue(9);
        Assert.Equal(new[] { "0", "0", "0", "9" }, images.Select(Shown));
        counter.SetValue(12345);
        // 12345 has more places than the four images, so only its last four digits, 2345, are
        // drawn.
        Assert.Equal(new[] { "2", "3", "4", "5" }, images.Select(Shown));
        Assert.Same(Resources.LoadAll<Sprite>("Sprites/Game/en/GameSprites")[5], images[3].sprite);

        Application.systemLanguage = SystemLanguage.Japanese;
        // A counter built after the language change draws from the Japanese sprite sheet.
        Image[] japanese = Counter(out counter);
        counter.SetValue(5);
        Assert.Same(Resources.LoadAll<Sprite>("Sprites/Game/jp/GameSprites")[5], japanese[3].sprite);
    }

    [Fact]
    public void ZeroAfterAnotherValueDrawsZero()
    {
        NumberCounter counter;
        Image[] images = Counter(out counter);

        counter.SetValue(7);
        counter.SetValue(0);

        // Zero after 7 draws 0 in the ones place and leaves the other places blank.
        Assert.Equal(new[] { "", "", "", "0" }, images.Select(Shown));
    }

    [Fact]
    public void TheActivityIndicatorShowsWithTheStyleSetOnWaking()
    {
        ActivityIndicator indicator = new GameObject("AppManager").AddComponent<ActivityIndicator>();
        Assert.Equal(AndroidActivityIndicatorStyle.Large, Handheld.activityIndicatorStyle);

        indicator.Show();
        Assert.True(Handheld.activityIndicatorShown);
        indicator.Hide();
        Assert.False(Handheld.activityIndicatorShown);
    }
}
