using OffScreenStuff;
using UnityEngine;

/// <summary>
/// Enemy agent. EnemyStateMachine drives it by state; EnemyWeapon shoots from eyePointPosition at target.
/// </summary>
public class Enemy : BaseEnemy
{
    public enum State
    {
        Init,
        Idle,
        Roam,
        Patrol,
        Follow,
        Attack,
        Dead
    }

    public State state;
    public Transform target;
    public OffScreenIndicator OffScreenScript;
    public float eyeHeight = 1.6f;

    public Vector3 eyePointPosition { get { return transform.position + Vector3.up * eyeHeight; } }

    void Awake()
    {
        GetComponent<Stats>().onDamage += OnDamage;
    }

    void Start()
    {
        // Without a target set in the Inspector (or by assignEnemy) the enemy goes after the player.
        if (!target)
        {
            target = Locator.Get<FPSPlayer>().transform;
        }
    }

    /// <summary>
    /// An idle enemy that is shot goes after its target.
    /// </summary>
    void OnDamage(float amount, Vector3 attackDirection, Vector3 attackPosition)
    {
        if (state == State.Idle)
        {
            state = State.Follow;
        }
    }

    /// <summary>
    /// Sent by Death and wired from Stats.onNoMoreHealth.
    /// </summary>
    private void Die()
    {
        state = State.Dead;

        killstreak streak = FindObjectOfType<killstreak>();
        if (streak)
        {
            streak.enemiesKilled++;
        }

        if (OffScreenScript)
        {
            OffScreenScript.RemoveIndicator(transform);
        }
        Destroy(gameObject);
    }
}
