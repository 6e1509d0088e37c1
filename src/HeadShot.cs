/*
 * Marks this object as hit in the head and shows the shared headshot canvas from UIManager. Start
 * caches the parent Stats and that canvas.
 */
using UnityEngine;

public class HeadShot : MonoBehaviour
{
    public Stats curEnemyDmg;
    public bool isHeadShot;
    public GameObject headShotCanvas;
	// Use this for initialization
	void Start ()
    {
        curEnemyDmg = gameObject.GetComponentInParent<Stats>();
        headShotCanvas = Locator.Get<UIManager>().m_HeadshotCanvas;
    }

    public void Hit()
    {
        isHeadShot = true;
        headShotCanvas.SetActive(true);
    }
}
