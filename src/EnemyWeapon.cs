/*
 * Gun for the projectile enemy. Each frame it fires bursts at its enemy's target, either by a
 * linecast that routes damage by the hit collider's layer or by spawning an arrow. Shots are
 * spaced by fireRate through fireCoolDown and fireTimer. A burst ends after burstShots plus a
 * random extra count of counted shots. LateUpdate shows the muzzle flash in the same frame as a
 * counted shot, until flashTime passes.
 */
using UnityEngine;

/// <summary>
/// Reimplementation of Weapon.cs for the Projectile Enemy.
/// </summary>
public class EnemyWeapon : BaseEnemyWeapon
{
    public float offsety = 1.0f;

    // Use this for initialization
    void Start()
    {
        bullets = maxBullets;
        // Setting the cooldown two fire periods in the past makes fireTimer at least 2 * fireRate
        // on the first frame, so the first shot is not delayed.
        fireCoolDown = -fireRate * 2;

        if (DynamicDifficultyManager.Instance)
        {
            // Damage is scaled by the difficulty factor once, at spawn.
            currentDamage = damage * DynamicDifficultyManager.Instance.GetDifficulty();
        }
        else
        {
            currentDamage = damage;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Seconds since the last shot.
        fireTimer = Time.time - fireCoolDown;

        if (fireTimer >= fireRate)
        {
            shooting = false;
        }

        // Fire is called every frame during a burst, and the extra shot count is drawn once per
        // burst, on its first frame.
        if (!finishShooting && shotsFired < burstShots + randShotsAmt)
        {
            Fire();

            if (!randBurstState)
            {
                randShotsAmt = UnityEngine.Random.Range(0, randomShots);
                randBurstState = true;
            }
        }
        else
        {
            // Once the burst count is reached, the burst is marked finished and its counters are
            // reset.
            finishShooting = true;
            shotsFired = 0;
            randBurstState = false;
        }
    }
    void LateUpdate()
    {
        if (!muzzleFlash)
        {
            return;
        }

        // The hide check comes first, so no flash shows once fireTimer exceeds flashTime;
        // otherwise a shot that set mFlashState turns it on.
        if (fireTimer > flashTime)
        {
            muzzleFlash.enabled = false;
            return;
        }

        if (mFlashState)
        {
            muzzleFlash.enabled = true;
            mFlashState = false;
        }
    }
    public void Fire()
    {
        if (bullets == 0)
        {
            return;
        }

        if (reloading)
        {
            shooting = false;
            return;
        }

        // After a shot, further calls only clear this gate once fireRate has passed, so shots are
        // at least fireRate apart. For example, fireRate 0.5 allows about two shots per second.
        if (shooting)
        {
            shooting = fireTimer >= fireRate;
            return;
        }

        FireOneShot();
        fireCoolDown = Time.time;

        //For Burst Weapon
        shooting = true;
        finishShooting = false;
    }

    void FireOneShot()
    {
        // Float range: currentDamage 10 gives a value between 10 and 20.
        damageResult = Random.Range(currentDamage, currentDamage + currentDamage);
        Vector3 to = enemy.target.position;
        // Each axis gets its own inaccuracy offset.
        to += new Vector3(inaccuracy.Get(), inaccuracy.Get(), inaccuracy.Get());

        // Sound and the shot count follow only a spawned arrow or a linecast that hit something,
        // so misses do not count toward the burst.
        if (arrow)
        {
            if (!FireArrow(to))
            {
                return;
            }
            PlayAudio();
            RemoveAmmo();
        }
        else
        {
            if (!RaycastShot(to))
            {
                return;
            }
            PlayAudio();
            RemoveAmmo();
        }
    }

    void RemoveAmmo()
    {
        shotsFired++;
        mFlashState = true;
        enabled = true;
    }
    bool RaycastShot(Vector3 to)
    {
        RaycastHit hit;
        Vector3 from = enemy.eyePointPosition;
        Debug.DrawLine(from, to, Color.blue);

        if (!Physics.Linecast(from, to, out hit))
        {
            return false;
        }

        if (hit.rigidbody)
        {
            Vector3 force = (to - from);
            // The push scales with shot length and is divided by fixedDeltaTime * 100; at 0.02
            // that halves the vector.
            hit.rigidbody.AddForceAtPosition(force / (Time.fixedDeltaTime * 100), hit.point);
        }
        EmmitParticles(hit.point, hit.normal, hit.collider.gameObject.layer);

        // The hit layer selects the damage handler; other layers get only the particles and the
        // push.
        switch (hit.collider.gameObject.layer)
        {
            case 13:
                HandleEnemyDamage(hit.collider);
                break;
            case 9:
                HandleAppleDamage(hit.collider);
                break;
            case 19:
                HandleBreakableObject(hit.collider);
                break;
            case 11:
            case 20:
                HandlePlayerDamage(hit.collider);
                break;
            default:
                break;
        }
        return true;
    }
    private bool FireArrow(Vector3 to)
    {
        GameObject go = (GameObject)Instantiate(arrow);

        if (!go)
        {
            return false;
        }

        ArrowProjectile projectile = go.GetComponent<ArrowProjectile>();

        if (!projectile)
        {
            return false;
        }

        // The arrow receives the vertical offset and the damage truncated to int.
        projectile.offsety = offsety;
        projectile.Fire(this, (int)damageResult, to);
        return true;
    }
    private void HandleEnemyDamage(Collider o)
    {
        characterDamage = o.GetComponent<CharacterDamage>();
        if (characterDamage)
        {
            characterDamage.ApplyDamage(damageResult, Vector3.zero, position);
        }
    }
    private void HandleAppleDamage(Collider o)
    {
        appleFall = o.GetComponent<AppleFall>();
        if (appleFall)
        {
            appleFall.ApplyDamage(damageResult);
        }
    }
    private void HandleBreakableObject(Collider o)
    {
        breakableObject = o.GetComponent<BreakableObject>();
        if (breakableObject)
        {
            breakableObject.ApplyDamage(damageResult);
        }

        explosiveObject = o.GetComponent<ExplosiveObject>();
        if (explosiveObject)
        {
            explosiveObject.Damage(damageResult);
        }
        mineExplosion = o.GetComponent<MineExplosion>();
        if (mineExplosion)
        {
            mineExplosion.ApplyDamage(damageResult);
        }
    }
    private void HandlePlayerDamage(Collider o)
    {
        // The player and lean collider components are cached from the first hit and reused
        // afterwards, and either or both may take damage.
        if (!player)
        {
            player = o.GetComponent<FPSPlayer>();
        }

        if (player)
        {
            player.ApplyDamage((int)damageResult);
        }

        if (!leanColliderDamage)
        {
            leanColliderDamage = o.GetComponent<LeanColliderDamage>();
        }
        if (leanColliderDamage)
        {
            leanColliderDamage.ApplyDamage(damageResult);
        }
    }
    private void PlayAudio()
    {
        if (!audio.source || !audio.enabled)
        {
            return;
        }
        audio.PlayFire();
    }
    private void EmmitParticles(Vector3 at, Vector3 normal, int layer)
    {
        if (!particleEmitter)
        {
            return;
        }

        // No particles on the layers that route to player or enemy damage.
        if (layer == 11 || layer == 20 || layer == 13)
        {
            return;
        }

        // The emitter is moved onto the hit point and turned so its up axis matches the surface
        // normal.
        particleEmitter.transform.position = at;
        particleEmitter.transform.rotation = Quaternion.FromToRotation(Vector3.up, normal);

    }
}
