// Stands in for Unity's Animator: no animation; SetTrigger is written as one output line.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public void SetTrigger(string name) => EngineHost.Log("Animator " + gameObject.name + ": " + name);
    }
}
