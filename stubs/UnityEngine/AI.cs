// Stand-in for Unity's UnityEngine.AI (NavMeshAgent, NavMeshSurface): the agent walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public bool isStopped;
        bool hasDestination;
        Vector3 target;

        /// <summary>
        /// Always true here; Unity reports whether the agent actually stands on a NavMesh.
        /// </summary>
        public bool isOnNavMesh => true;

        public Vector3 destination
        {
            get => hasDestination ? target : transform.position;
            set
            {
                target = value;
                hasDestination = true;
            }
        }

        void Update()
        {
            if (hasDestination && !isStopped)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
        }
    }

    public class NavMeshSurface : Behaviour
    {
    }
}
