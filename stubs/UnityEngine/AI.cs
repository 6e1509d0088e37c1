// Stand-in for Unity's NavMeshAgent: moves straight toward its destination each frame.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool hasDestination;
        Vector3 target;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasDestination = true;
            return true;
        }

        void Update()
        {
            if (!hasDestination || isStopped) return;
            Vector3 pos = transform.position;
            float left = Vector3.Distance(pos, target) - stoppingDistance;
            if (left <= 0f) return;
            transform.position = Vector3.MoveTowards(pos, target, Mathf.Min(speed * Time.deltaTime, left));
        }
    }
}
