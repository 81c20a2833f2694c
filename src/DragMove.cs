using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// InputFieldが指を認識しない時があるので、InputFieldを動かすスクリプト
/// </summary>
public class DragMove : MonoBehaviour {}
