using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button that shows its selected contents or its normal ones.
/// </summary>
public class EffectButtonToggle : Button
{
    [SerializeField] private GameObject selectedContents = null;
    [SerializeField] private GameObject normalContents = null;

    public void ChangeContents(bool selected)
    {
        selectedContents.SetActive(selected);
        normalContents.SetActive(!selected);
    }
}
