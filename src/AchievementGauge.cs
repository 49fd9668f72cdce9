/*
 * Fills one achievement row: sets the description and ratio labels and the gauge's fill, which
 * Unity clamps to 0–1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementGauge : MonoBehaviour
{
    [SerializeField]
    private Image gauge = null;
    [SerializeField]
    private Text descriptionText = null;
    [SerializeField]
    private Text ratioText = null;

    public void UpdateStatus(string description, float ratio, string ratioText)
    {
        descriptionText.text = description;
        this.ratioText.text = ratioText;
        gauge.fillAmount = ratio;
    }
}
