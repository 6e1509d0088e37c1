using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The state handlers EnemyStateMachine runs. Idle waits until the target is within follow distance,
/// Follow walks to it, Attack stands and fires bursts at it while it stays within attackRange.
/// </summary>
public class BaseEnemyStateMachine : MonoBehaviour
{
    public float attackRange = 15f;

    protected Enemy enemy;
    protected bool enter = true;

    private NavMeshAgent agent;
    private EnemyWeapon weapon;

    private Enemy.State seenState;

    /// <summary>
    /// The enemy's own state, so changes made elsewhere (assignEnemy, a shot, Enemy.Die) are seen
    /// here; such a change starts the new state with its Enter step.
    /// </summary>
    protected Enemy.State state
    {
        get
        {
            if (enemy.state != seenState)
            {
                seenState = enemy.state;
                enter = true;
            }
            return enemy.state;
        }
        set { enemy.state = seenState = value; }
    }

    void Awake()
    {
        enemy = GetComponent<Enemy>();
        agent = GetComponent<NavMeshAgent>();
        weapon = GetComponent<EnemyWeapon>();
    }

    bool TargetWithin(float range)
    {
        return Vector3.SqrMagnitude(enemy.target.position - transform.position) <= range * range;
    }

    protected void Init_Enter()
    {
        state = Enemy.State.Idle;
    }

    protected void Idle_Enter()
    {
        agent.isStopped = true;
    }

    protected void Idle_Update()
    {
    }

    protected void Idle_Transition()
    {
        if (TargetWithin(enemy.distance.follow))
        {
            state = Enemy.State.Follow;
        }
    }

    protected void Roam_Enter()
    {
    }

    protected void Roam_Update()
    {
    }

    protected void Roam_Transition()
    {
        state = Enemy.State.Idle;
    }

    protected void Roam_Exit()
    {
    }

    protected void Follow_Enter()
    {
        agent.isStopped = false;
    }

    protected void Follow_Update()
    {
        agent.SetDestination(enemy.target.position);
    }

    protected void Follow_Transition()
    {
        // Only the player is shot at; an enemy sent to another target (assignEnemy's goal) walks
        // all the way to it. Once following, the enemy keeps after its target, so one that was
        // shot from beyond follow distance comes too.
        if (TargetWithin(attackRange) && enemy.target.CompareTag("Player"))
        {
            state = Enemy.State.Attack;
        }
    }

    protected void Follow_Exit()
    {
    }

    protected void Attack_Enter()
    {
        agent.isStopped = true;
    }

    protected void Attack_Update()
    {
        transform.LookAt(enemy.target);

        // EnemyWeapon finishes a burst by itself; the next one starts once the last shot has cooled down.
        if (weapon.finishShooting && !weapon.shooting)
        {
            weapon.Fire();
        }
    }

    protected void Attack_Transition()
    {
        if (!TargetWithin(attackRange))
        {
            state = Enemy.State.Follow;
        }
    }

    protected void Attack_Exit()
    {
    }

    protected void Dead_Enter()
    {
        agent.isStopped = true;
        weapon.enabled = false;
    }

    protected void Dead_Update()
    {
    }

    protected void Dead_Exit()
    {
    }
}
