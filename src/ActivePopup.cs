/*
 * Singleton popup that shows the skin unlocked by an achievement. It slides in from above, stays
 * up, slides back out, then hides itself and destroys the shown model.
 */
using DG.Tweening;
using HyperCasual;
using HyperCasual.User;
using UnityEngine;

public class ActivePopup : SingletonMonoBehaviour<ActivePopup>
{
    [SerializeField] private Transform skinAnchor;
    private Vector3 defPos = Vector3.zero;

    private void Start()
    {
        // The resting position is captured before hiding, because the slide tweens are measured
        // from it.
        defPos = transform.localPosition;
        gameObject.SetActive(false);
    }

    public void OpenAchievePopup(AchievementSystem.Achievement achievement)
    {
        if (!enabled)
        {
            return;
        }
        // A popup already on screen makes later calls return, so those achievements are not shown.
        if (gameObject.activeInHierarchy)
        {
            return;
        }
        var skinData = SingletonMonoBehaviour<SkinUI>.Instance.GetSkinFromAchievement(achievement);
        // Achievements with no skin, or a skin with no UI model, show nothing.
        if (skinData == null || skinData.skinUiInstance == null)
        {
            return;
        }
        gameObject.SetActive(true);
        var obj = Instantiate<Model>(skinData.skinUiInstance, skinAnchor, false);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(10, -150, 5);
        obj.transform.localScale = Vector3.one * 80;
        obj.gameObject.SetActive(true);
        int popUpDistance = 200;
        transform.localPosition += Vector3.up * popUpDistance;
        // The slide-in takes 0.6 s. The slide-out is delayed 3.5 s, so it starts well after the
        // slide-in finishes.
        transform.DOLocalMoveY(defPos.y, 0.6f).SetEase(Ease.OutBack);
        transform.DOLocalMoveY(defPos.y + popUpDistance, 0.6f).SetEase(Ease.InBack).SetDelay(3.5f)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);
                Destroy(obj.gameObject);
            });
    }
}
