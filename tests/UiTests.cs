/*
 * Builds UI components on bare game objects and fills their fields by name through
 * SceneLoading.SetField. Each test then drives a component and checks what it shows; the popup
 * test follows its slide animation with EngineLoop and Round.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty EngineLoop.
    /// </summary>
    public UiTests() => EngineLoop.Clear();

    static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    [Fact]
    public void AchievementPopupSlidesTheSkinInAndOut()
    {
        var (unlocking, plain) = (new AchievementSystem.Achievement(), new AchievementSystem.Achievement());
        var model = Make<Model>("SkinModel");
        model.gameObject.SetActive(false);
        var skinUi = Make<SkinUI>("SkinUI");
        SceneLoading.SetField(skinUi, "skins", new List<SkinUI.Skin> { new SkinUI.Skin { achievement = unlocking, skinUiInstance = model } });
        var popup = Make<ActivePopup>("Popup");
        popup.transform.localPosition = new Vector3(0, 50, 0);
        var anchor = new GameObject("Anchor").transform;
        anchor.SetParent(popup.transform, false);
        SceneLoading.SetField(popup, "skinAnchor", anchor);
        EngineLoop.Step();

        popup.OpenAchievePopup(plain);
        popup.enabled = false;
        // While the component is disabled, opening an unlocking achievement must leave the popup
        // object inactive.
        popup.OpenAchievePopup(unlocking);
        Assert.False(popup.gameObject.activeSelf);

        popup.enabled = true;
        popup.OpenAchievePopup(unlocking);
        var shown = anchor.GetComponentInChildren<Model>();
        // The shown model is a separate active instance, not the inactive source, and the popup
        // jumps from 50 up to 250.
        Assert.True(shown != model && shown.gameObject.activeSelf && popup.transform.localPosition.y == 250);
        // A second open while the popup is showing must not replace the instance under the anchor.
        popup.OpenAchievePopup(unlocking);
        Round.Run(1);
        // After one second the popup is back at y 50, to three decimal places.
        Assert.Equal(50, popup.transform.localPosition.y, 3);
        Assert.Same(shown, anchor.GetComponentInChildren<Model>());
        // Waits for the popup to deactivate, bounded by 3.5. By then more than four seconds have
        // passed and the copy is gone.
        Round.Until(() => !popup.gameObject.activeSelf, 3.5f);
        Assert.True(Time.time > 4 && anchor.GetComponentInChildren<Model>() == null);
    }

    [Fact]
    public void AchievementGaugeShowsTheStatus()
    {
        var gauge = Make<AchievementGauge>("Gauge");
        var (fill, description, ratio) = (Make<Image>("Fill"), Make<Text>("Description"), Make<Text>("Ratio"));
        SceneLoading.SetField(gauge, "gauge", fill);
        SceneLoading.SetField(gauge, "descriptionText", description);
        SceneLoading.SetField(gauge, "ratioText", ratio);
        gauge.UpdateStatus("Throw 10 balls", 0.3f, "3/10");
        // Each argument lands in its own widget: the description text, the ratio text and the fill
        // amount.
        Assert.Equal(("Throw 10 balls", "3/10", 0.3f), (description.text, ratio.text, fill.fillAmount));
    }

    [Fact]
    public void TabsShowTheStoredSettingAndAClickMovesIt()
    {
        var tabs = new List<EffectButtonToggle>();
        var selected = new List<GameObject>();
        for (var i = 0; i < 3; i++)
        {
            tabs.Add(Make<EffectButtonToggle>("Tab" + i));
            selected.Add(new GameObject("Selected"));
            SceneLoading.SetField(tabs[i], "selectedContents", selected[i]);
            SceneLoading.SetField(tabs[i], "normalContents", new GameObject("Normal"));
        }
        var controller = Make<ButtonTabController>("Tabs");
        SceneLoading.SetField(controller, "buttons", tabs);
        var setting = new ReactiveProperty<int>(1);
        controller.Init(setting);
        // Init shows the stored value 1 by activating only the second tab's selected contents.
        Assert.Equal(new[] { false, true, false }, selected.ConvertAll(s => s.activeSelf));

        // Clicking the third tab writes index 2 back to the setting and moves the highlight to
        // that tab.
        tabs[2].onClick.Invoke();
        Assert.Equal(2, setting.Value);
        Assert.Equal(new[] { false, false, true }, selected.ConvertAll(s => s.activeSelf));
    }
}
