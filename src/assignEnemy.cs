/*
 * Points the attached Enemy at a goal transform, taking the scene's EnemyGoalController when none
 * is assigned, and on the first Update retargets it and moves an Idle, Roam, Patrol or Follow
 * enemy to Follow.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class assignEnemy : MonoBehaviour
{
    public Enemy enemy;
    
    public Transform player;
    public Transform EnemyGoal;
    private void Start()
    {
        targetspot = false;
        enemy = this.gameObject.GetComponent<Enemy>();

        if(!EnemyGoal){
            EnemyGoal = FindObjectOfType<EnemyGoalController>().transform;
        }

        enemy.target = EnemyGoal;
        enemy.state = Enemy.State.Follow;
    }
    public bool targetspot;
    private void Update()
    {
            // targetspot makes this run once; clearing the public field again repeats the retarget
            // on the next frame.
            if (!targetspot)
            {

                enemy.target = EnemyGoal;
                if (enemy.state == Enemy.State.Idle || enemy.state == Enemy.State.Roam || enemy.state == Enemy.State.Patrol || enemy.state == Enemy.State.Follow)
                {
                    enemy.state = Enemy.State.Follow;
                }
                targetspot = true;

            }
    }
}
