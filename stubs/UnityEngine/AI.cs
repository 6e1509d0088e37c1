// Stand-in for Unity's NavMeshAgent: moves straight toward its destination each frame.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool hasDestination;
        Vector3 target;

        public float speed = 3.5f;
        public bool isStopped;

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            // This always succeeds, while Unity's Warp returns false when it cannot place the
            // agent on the NavMesh.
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
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}
