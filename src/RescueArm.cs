using UnityEngine;

/// <summary>
/// The arm that carries a fallen character back to the field: shown while it carries.
/// </summary>
public class RescueArm : MonoBehaviour
{
    public void Rescue()
    {
        gameObject.SetActive(true);
    }

    public void Bye()
    {
        gameObject.SetActive(false);
    }
}
