using UnityEngine;

/// <summary>
/// The base of every panel.
/// </summary>
public class BasePanel : MonoBehaviour
{
}
