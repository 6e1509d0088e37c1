/*
 * Popup that registers with BackButton while enabled and hides itself when the back action removes
 * it.
 */
using UnityEngine;

public class UIRemoveAds : MonoBehaviour, IPopup
{
    #region Unity CallBacks
    void OnEnable()
    {
        BackButton.AddPopup(this);
    }

    void OnDisable()
    {
        BackButton.RemovePopup(this);
    }

    public void RemovePopup()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
