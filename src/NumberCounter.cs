/*
 * Draws an integer as a row of child Image components, one digit sprite per decimal place, taken
 * from a Japanese or English sprite sheet chosen by the system language. InitDigits reverses the
 * child order, so digits[0] is the last child and holds the ones place. UpdateDigits takes digits
 * off with % 10, working from the ones place upward. Places past the number's length are hidden or
 * drawn as 0 according to showZero, and the ones place always shows at least 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberCounter : StatableMonoBehaviour {

    [System.NonSerialized]
    public bool showZero;

    class States{
        public static readonly int Idle = 0;
        public static readonly int Moving = 1;
    }

    /// <summary>
    /// Sprite names are this prefix plus the digit value, for example pin_num_7.
    /// </summary>
    private static readonly string spriteNamePrefix = "pin_num_";

    private Sprite[] sprites;
    private int currentValue;
    private int maxValue;

    private List<Image> digits = new List<Image>();
    private Color enableColor = new Color(1,1,1,1);
    private Color disableColor = new Color(1,1,1,0);

    // Use this for initialization
    void Awake () {
        InitSprites();
        InitDigits();
        UpdateDigits(0);
    }

    void InitSprites()
    {
        if(Application.systemLanguage.ToString() == "Japanese"){
            sprites = Resources.LoadAll<Sprite>("Sprites/Game/jp/GameSprites");
        }else{
            sprites = Resources.LoadAll<Sprite>("Sprites/Game/en/GameSprites");
        }
    }

    void InitDigits()
    {
        // Enumerating a Stack yields the last item pushed first, so this reverses child order and
        // puts the last child at digits[0].
        var imageStack = new Stack<Image>();
        foreach (Transform child in transform)
        {
            imageStack.Push(child.GetComponent<Image>());
        }
        foreach (var image in imageStack)
        {
            digits.Add(image);
        }
        // With 3 digit images this is 1000, the first value that no longer fits.
        maxValue = (int)Mathf.Pow(10, digits.Count);
    }

    public void SetValue(int value)
    {
        // currentValue is stored modulo maxValue. With 3 digits, SetValue(1234) shows 234, so a
        // later SetValue(234) is skipped because the display already matches.
        if(value == currentValue)
        {
            return;
        }
        else
        {
            UpdateDigits(value);
        }
    }
    

    private void UpdateDigits(int value)
    {
        currentValue = value % maxValue;
        int v = value;
        for (int i = 0; i < digits.Count; i++)
        {
            // Once v reaches 0, the remaining places are leading ones. For 42 on 4 images, index 0
            // shows 2, index 1 shows 4, and indexes 2 and 3 go through HideOrShowZero. A negative
            // value is treated as 0 from the start.
            if(v <= 0)
            {
                HideOrShowZero(i);
            }
            else
            {
                var digit = v % 10;
                SetDigit(i, digit);
                v /= 10;
            }
        }
    }


    void SetDigit(int digitIndex, int digitValue)
    {
        var name = spriteNamePrefix + digitValue;
        var image = digits[digitIndex];
        image.color = enableColor;
        image.sprite = CommonFuncs.LoadSpriteFromArray(sprites, name);
        // SetNativeSize resizes the image to its new sprite, so digits can differ in width.
        image.SetNativeSize();


    }

    void HideOrShowZero(int digitIndex)
    {
        // The ones digit of 0 is always drawn as 0.
        if(digitIndex==0)
        {
            SetDigit(digitIndex, 0);
            return;
        }
        var image = digits[digitIndex];
        if (showZero)
        {
            SetDigit(digitIndex, 0);
        }
        else
        {
            // A hidden place keeps its old sprite and only becomes fully transparent; SetDigit
            // restores full opacity.
            image.color = disableColor;
        }
    }
}
