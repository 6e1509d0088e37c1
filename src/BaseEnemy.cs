using UnityEngine;

/// <summary>
/// Base of the enemy agent: the ranges at which it follows and hears its target.
/// </summary>
public class BaseEnemy : MonoBehaviour
{
    [System.Serializable]
    public class Distance
    {
        public float follow = 20f;
        public float listen = 10f;
    }

    public Distance distance = new Distance();
}
