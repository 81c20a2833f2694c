/*
 * Builds CommonScene's canvas and manager and drives them frame by frame. The tests cover the fade
 * image alpha clamp and the loading text, then the SceneFade load that fades out, loads the scene
 * and fades back in. They also cover the refusal of a second load during a fade, the loading text
 * pulse and the FadeImage tween. Frames of 0.05 s or 0.02 s turn each assertion into a timed
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CommonSceneTests
{
    public CommonSceneTests() { Engine.Reset(); }

    static float FadeAlpha { get { return CommonSceneCanvasManager.fadeImage.color.a; } }
    static bool LoadingShown
    {
        get { return CommonSceneCanvasManager.Instance.transform.FindChild("CanvasArea").FindChild("Loading Text").gameObject.activeInHierarchy; }
    }

    // Runs frames of 0.05 s until the condition holds, and gives how many it took.
    static int FramesUntil(System.Func<bool> condition)
    {
        // Stops after 100 frames, so a condition that never holds gives 100 instead of hanging; 0
        // means it held already.
        int frames = 0;
        while (!condition() && frames < 100)
        {
            Player.Frame(0.05f);
            frames++;
        }
        return frames;
    }

    [Fact]
    public void TheCommonSceneWakesReadyAndOutlivesASceneLoad()
    {
        CommonSceneCanvasManager canvas = Engine.BuildCommonScene();
        Assert.True(CommonSceneCanvasManager.fadeImage.gameObject.activeInHierarchy);
        Assert.Equal(0f, FadeAlpha);
        Assert.False(LoadingShown);

        // Alpha is clamped to 0 through 1: 1.5 gives 1 and -0.2 gives 0.
        canvas.SetFadeImageAlpha(1.5f);
        Assert.Equal(1f, FadeAlpha);
        canvas.SetFadeImageAlpha(-0.2f);
        Assert.Equal(0f, FadeAlpha);
        canvas.ShowLoadingText("Now Loading");
        Assert.True(LoadingShown);
        Assert.Equal("Now Loading", LoadingTextController.text.text);
        canvas.HideLoadingText();
        Assert.False(LoadingShown);

        GameObject stray = new GameObject("Stray");
        SceneManager.LoadScene("Game");
        Player.Frame(0.05f);
        // The scene load destroyed the stray root; the two CommonScene roots outlived it, canvas
        // first.
        Assert.False(stray);
        Assert.Equal(new[] { "CommonSceneCanvas", "CommonSceneManager" }, Player.Roots.Select(r => r.name));
    }

    [Fact]
    public void LoadLevelFadesOutLoadsTheSceneAndFadesBackIn()
    {
        Engine.BuildCommonScene();
        GameObject stray = new GameObject("Stray");

        Assert.True(SceneFade.LoadLevel("Game"));
        Engine.Frames(2, 0.05f);
        // After two frames of 0.05 s the fade-out has reached 0.2.
        Assert.Equal(0.2f, FadeAlpha, 4);
        Assert.True(FramesUntil(() => LoadingShown) <= 4);
        Assert.Equal(1f, FadeAlpha);
        Assert.Equal("Now Loading", LoadingTextController.text.text);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.False(stray);

        Player.Frame(0.05f);
        Assert.False(LoadingShown);
        // One frame after the load, the loading text is gone and the fade-in has brought alpha
        // down to 0.8.
        Assert.Equal(0.8f, FadeAlpha, 4);
        Assert.True(FramesUntil(SceneFade.IsFadeEnd) <= 5);
        Assert.Equal(0f, FadeAlpha);
        Player.Frame(0.05f);
        // One frame after the fade ends, its SceneFade root is gone.
        Assert.DoesNotContain("SceneFade", Player.Roots.Select(r => r.name));
    }

    [Fact]
    public void ASecondLoadLevelIsRefusedWhileAFadeRuns()
    {
        Engine.BuildCommonScene();

        Assert.True(SceneFade.LoadLevel("Game"));
        Assert.False(SceneFade.LoadLevel("Title"));
        Assert.False(SceneFade.LoadLevel(3));
        FramesUntil(SceneFade.IsFadeEnd);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);

        // A shorter fade time of 0.1 s ends within 4 frames.
        Assert.True(SceneFade.LoadLevel(2, 0.1f));
        Assert.True(FramesUntil(SceneFade.IsFadeEnd) <= 4);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheLoadingTextWaitsASecondThenPulsesWithinZeroToOne()
    {
        Engine.BuildCommonScene().ShowLoadingText("Now Loading");

        List<float> alphas = new List<float>();
        // 125 frames of 0.02 s sample 2.5 s of the pulse.
        for (int i = 0; i < 125; i++)
        {
            Player.Frame(0.02f);
            alphas.Add(LoadingTextController.text.color.a);
        }

        Assert.All(alphas, a => Assert.InRange(a, 0f, 1f));
        // 49 frames, or 0.98 s, at zero: the text stays hidden for about a second.
        Assert.All(alphas.Take(49), a => Assert.Equal(0f, a));
        int top = alphas.IndexOf(1f);
        // The first full alpha comes 60 to 64 frames in; zero 13 frames later and full again 26
        // frames later give a cycle of 0.52 s.
        Assert.InRange(top, 60, 64);
        Assert.Equal(0f, alphas[top + 13]);
        Assert.Equal(1f, alphas[top + 26]);
    }

    [Fact]
    public void FadeImageTakesTheAlphaToOneAndBackOverItsTime()
    {
        GameObject picture = new GameObject("Picture");
        Image image = picture.AddComponent<Image>();
        FadeImage fade = picture.AddComponent<FadeImage>();

        fade.FadeIn(1f);
        Engine.Frames(5);
        // Five frames of 0.1 s are half of a 1 s fade-in, so alpha is 0.5.
        Assert.Equal(0.5f, image.color.a, 4);
        Engine.Frames(6);
        Assert.Equal((1f, 1f, 1f, 1f), (image.color.r, image.color.g, image.color.b, image.color.a));
        // At the end the colour is opaque white and the iTween component has been removed.
        Assert.Null(picture.GetComponent<iTween>());

        fade.FadeOut(1f);
        Engine.Frames(11);
        Assert.Equal(0f, image.color.a);
    }
}
