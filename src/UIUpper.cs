using UnityEngine;

/// <summary>
/// The menu's top bar.
/// </summary>
public class UIUpper : MonoBehaviour
{
}
