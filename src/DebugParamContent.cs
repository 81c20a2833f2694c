/*
 * Shows a titled float parameter with up and down buttons that step it by a fixed unit inside a
 * range, wrapping past either end. Awake finds the child Text and RepeatButton components, so
 * ManualInit must run after it because it writes to both texts. While a button reports IsOn,
 * FixedUpdate applies one step per fixed tick. Every change goes through SetValue, which refreshes
 * the displayed text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugParamContent : MonoBehaviour
{
	/// <summary>
	/// Subclasses supply the displayed text for a value in place of the numeric string.
	/// </summary>
	public abstract class Delegate 
	{
		public abstract string GetEnumText(float val);
	}

	// 表示Text
	Text titleText;
	Text paramText;

	// ボタン
	RepeatButton downRepeatButton;
	RepeatButton upRepeatButton;

	// パラメータ初期値
	float startValue;

	// 最小値
	float MinValue;
	// 最大値
	float MaxValue;
	// 値
	float value;
	public float Value { get { return value; } }
	// 小数点以下の桁数
	int digitNum;

	// 1回の変動値
	float unitValue;

	Delegate delegateClass;

	public void ManualInit(string title, float val, float min, float max, int digit, float unit, Delegate dg = null)
	{
		delegateClass = dg;

		// 表示Text設定
		SetTitleText(title);

		// 最小値, 最大値
		MinValue = min;
		MaxValue = max;
		startValue = val;

		// 桁数
		digitNum = digit;

		// 初期値
		SetValue(startValue);

		// 1回の変動値設定
		unitValue = unit;
		
	}
	
	// Use this for initialization
	void Awake()
	{
		// Text
		titleText = transform.FindChild("Title Text").GetComponent<Text>();
		paramText = transform.FindChild("Param Text").GetComponent<Text>();

		// ボタン
		downRepeatButton = transform.FindChild("DOWN Button").GetComponent<RepeatButton>();
		downRepeatButton.DelayTime = 0.4f;
		upRepeatButton = transform.FindChild("UP Button").GetComponent<RepeatButton>();
		upRepeatButton.DelayTime = 0.4f;
	}
	
	// 一定間隔で呼ばれる更新
	void FixedUpdate()
	{
		if (downRepeatButton.IsOn)
		{
			OnDownButtonClicked();
		}

		if (upRepeatButton.IsOn)
		{
			OnUpButtonClicked();
		}
	}

	// 値設定
	void SetValue(float val)
	{
		// 値設定
		value = val;

		// 値を目的の小数点以下の桁数で文字列化
		string str = CommonFuncs.FloatToString(value, digitNum);

		// 表示テキスト設定
		SetParamText(str);
	}

	// タイトルTextセット
	void SetTitleText(string text)
	{
		titleText.text = text;
	}

	// 値テキストセット
	void SetParamText(string text)
	{
		if(delegateClass != null)
		{
			// With a delegate set, the formatted string is ignored and the raw value is passed, so
			// digitNum has no effect on the display.
			paramText.text = delegateClass.GetEnumText(value);
		}
		else
		{
			paramText.text = text;
		}

	}

	// リセットボタンイベント
	public void OnResetButtonClicked()
	{
		// 値初期化
		SetValue(startValue);
	}

	// 下ボタンイベント
	public void OnDownButtonClicked()
	{
		// 値を1回分減らす
		float val = value - unitValue;

		// 最小値未満なら最大値へ
		if (val < MinValue)
		{
			// Wrapping lands exactly on the bound, not on a remainder: with min 0, max 10, unit 3
			// and value 1, the result is 10, not 8.
			val = MaxValue;
		}

		// 値設定
		SetValue(val);

	}

	// 上ボタンイベント
	public void OnUpButtonClicked()
	{
		// 値を1回分増やす
		float val = value + unitValue;

		// 最大値超過なら最小値へ
		if (val > MaxValue)
		{
			// An overshoot snaps to MinValue, so with max 10, unit 3 and value 9, the result is
			// min.
			val = MinValue;
		}

		// 値設定
		SetValue(val);

	}

}
