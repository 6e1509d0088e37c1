using UnityEngine;

/// <summary>
/// Tuning and runtime state of an enemy gun; EnemyWeapon does the firing. A burst is burstShots plus
/// up to randomShots - 1 extra shots; the next burst starts when the state machine calls Fire again,
/// fireRate seconds after the last shot. Shots never spend bullets, so nothing reloads.
/// </summary>
public class BaseEnemyWeapon : MonoBehaviour
{
    [System.Serializable]
    public class WeaponAudio
    {
        public AudioSource source;
        public bool enabled = true;

        public void PlayFire()
        {
            source.Play();
        }
    }

    public Enemy enemy;

    public int maxBullets = 30;
    public int bullets;
    public bool reloading;

    public float fireRate = 2f;
    public float fireCoolDown;
    public float fireTimer;
    public bool shooting;
    public bool finishShooting = true;
    public FloatRange inaccuracy = new FloatRange(-0.25f, 0.25f);
    public GameObject arrow;

    public int burstShots = 2;
    public int randomShots = 2;
    public int shotsFired;
    public int randShotsAmt;
    public bool randBurstState;

    public float damage = 10f;
    public float currentDamage;
    public float damageResult;

    public Renderer muzzleFlash;
    public float flashTime = 0.05f;
    public bool mFlashState;
    public WeaponAudio audio = new WeaponAudio();
    public GameObject particleEmitter;

    protected CharacterDamage characterDamage;
    protected AppleFall appleFall;
    protected BreakableObject breakableObject;
    protected ExplosiveObject explosiveObject;
    protected MineExplosion mineExplosion;
    protected FPSPlayer player;
    protected LeanColliderDamage leanColliderDamage;

    /// <summary>
    /// Where the shot comes from, for CharacterDamage.
    /// </summary>
    public Vector3 position { get { return transform.position; } }

    void Awake()
    {
        enemy = GetComponent<Enemy>();
    }
}
