using UnityEngine;

/// <summary>
/// A skin's model shown in the UI.
/// </summary>
public class Model : MonoBehaviour
{
}
