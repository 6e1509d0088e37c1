/*
 * Holds public references to the gameplay HUD and has no logic of its own: the movement joystick,
 * control buttons, panels, and fire, crosshair and tap graphics, all assigned from outside.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the references of the gameplay HUD.
/// </summary>
public class UIGamePlay : MonoBehaviour
{
    public VirtualJoystick joystick;

    public GameObject runButton;
    public GameObject staminaButton;
    public GameObject jumputton;
    public GameObject weaponswap1;
    public GameObject weaponswap2;
    public GameObject zoomButton1;
    public GameObject zoomButton2;

    public GameObject cubePanel;
    public GameObject pauseButtonGameObject;
    public GameObject firePanel;
    public Image fireButtonImage;

    public Image crosshairs;
    public Image tapIcon;
    public Text tapLabel;
}
