/*
 * Hides the power-up canvas on start and offers two transition steps: revealing the ether object,
 * then replacing the parent canvas with the transition canvas.
 */
using UnityEngine;

public class TransitionAnimationsManager2 : MonoBehaviour
{
    [SerializeField] private GameObject etherObject;
    [SerializeField] private GameObject transitionCanvas;
    [SerializeField] private GameObject parentCanvas;
    // Start is called before the first frame update
    void Start()
    {
        Locator.Get<UIManager>().m_PowerUpCanvas.SetActive(false);
    }

    public void ShowEther()
    {
        etherObject.SetActive(true);
    }

    public void ShowRewards()
    {
        parentCanvas.SetActive(false);
        transitionCanvas.SetActive(true);
    }
}
