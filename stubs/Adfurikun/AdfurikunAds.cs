// Stand-in for the ad SDK's Unity-side setting classes, with only the members AdfurikunUtility
// uses. The SDK's Java side is the Java bridge stand-in.
using System;

[Serializable]
public class AdfurikunBannerAd
{
    public enum Position { TOP, BOTTOM }

    public enum AndroidTransition { NOTHING, SLIDE, FADE }

    public string androidAppID;
    public Position position;
    public AndroidTransition transition;
    public bool visible;
}

[Serializable]
public class AdfurikunIntersAd
{
    public string androidAppID;
    public string titleBarText;
    public int frequency;
    public int max;
    public string intersadButtonName;
    public string customButtonName;
}
