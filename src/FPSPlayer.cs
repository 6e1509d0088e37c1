using System.Collections;
using UnityEngine;

/// <summary>
/// The player root: health, the save-me popup at zero, invulnerability after a continue and the
/// held weapon.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public float maxHitPoints = 100f;
    public bool zoomed;

    private bool invulnerable;
    private Vector3 startPosition;
    private GameObject cameraObject;
    private InputControl inputControl;

    /// <summary>
    /// The weapon in hand: the active child of PlayerWeapons.
    /// </summary>
    public Weapon WeaponBehaviorComponent { get { return Locator.Get<PlayerWeapons>().activeWeapon; } }

    void Awake()
    {
        Locator.Add(this);
    }

    void Start()
    {
        startPosition = transform.position;
        if (Camera.main)
            cameraObject = Camera.main.gameObject;
        inputControl = GetComponent<InputControl>();
        UpdateHealthBar();
    }

    void Update()
    {
        // Aiming while the zoom button is held.
        zoomed = inputControl.zoomHold;
    }

    public void ApplyDamage(float damage)
    {
        if (invulnerable)
            return;

        hitPoints -= damage;
        UpdateHealthBar();

        UIManager UI = Locator.Get<UIManager>();
        // The popup pauses the clock itself; SaveLifeScript continues or ends the run.
        if (hitPoints <= 0 && UI)
            UI.saveMe.gameObject.SetActive(true);
    }

    public void HealPlayer(float amount)
    {
        hitPoints = Mathf.Min(hitPoints + amount, maxHitPoints);
        UpdateHealthBar();
    }

    public void ReturnToStart()
    {
        transform.position = startPosition;
    }

    public void ReenableCamera()
    {
        if (cameraObject)
            cameraObject.SetActive(true);
    }

    /// <summary>
    /// Damage is ignored for this many seconds of game time while the shield panel counts down.
    /// </summary>
    public void setInvencibilityTimer(int seconds)
    {
        StartCoroutine(Invulnerability(seconds));
    }

    IEnumerator Invulnerability(int seconds)
    {
        UIManager UI = Locator.Get<UIManager>();
        invulnerable = true;
        if (UI)
            UI.SetInvulnerabilityPanelStatus(true);

        for (int i = seconds; i > 0; i--)
        {
            if (UI)
                UI.UpdateInvulnerabilityShieldText(i.ToString());
            yield return new WaitForSeconds(1);
        }

        invulnerable = false;
        if (UI)
            UI.SetInvulnerabilityPanelStatus(false);
    }

    public void SlowMo()
    {
        // Only from normal speed, so a paused clock stays paused.
        if (Time.timeScale == 1f)
            StartCoroutine(SlowMotion());
    }

    IEnumerator SlowMotion()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForRealSeconds(0.5f);
        // A pause that began meanwhile (the save-me popup) is kept.
        if (Time.timeScale == 0.5f)
            Time.timeScale = 1f;
    }

    /// <summary>
    /// Sent by the HUD fire button; the held weapon fires.
    /// </summary>
    public void Fire()
    {
        Weapon weapon = WeaponBehaviorComponent;
        if (weapon)
            weapon.Fire();
    }

    /// <summary>
    /// Sent when the player gives up at the save-me popup.
    /// </summary>
    private void Die()
    {
        // Negative hitPoints read as dead (killstreak).
        hitPoints = -1f;

        if (AnalyticsManager.Instance != null)
            AnalyticsManager.Instance.m_NumberOfDeaths++;

        if (DynamicDifficultyManager.Instance)
            DynamicDifficultyManager.Instance.IncrementDeath();
    }

    void UpdateHealthBar()
    {
        UIManager UI = Locator.Get<UIManager>();
        if (UI)
            UI.SetHealth(hitPoints, maxHitPoints);
    }
}
