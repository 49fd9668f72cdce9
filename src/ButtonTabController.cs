/*
 * Makes a list of toggle buttons act as tabs bound to an integer setting. A click stores the
 * button's index and highlights only that button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UniRx;

public class ButtonTabController : MonoBehaviour
{
    [SerializeField] List<EffectButtonToggle> buttons = null;

    public void Init(ReactiveProperty<int> setting)
    {
        var count = 0;
        foreach (var button in buttons)
        {
            // The index is copied per button, so each listener keeps its own position in the list.
            var index = count++;
            button.onClick.AddListener(() =>
            {
                setting.Value = index;
                ChangeState(button);
            });
        }

        // The stored value picks the initial tab, and a value outside the list throws.
        ChangeState(buttons[setting.Value]);
    }

    void ChangeState(EffectButtonToggle clicked)
    {
        foreach (EffectButtonToggle b in buttons)
        {
            b.ChangeContents(false);
        }
        clicked.ChangeContents(true);
    }
}
