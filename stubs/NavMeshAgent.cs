// Stand-in for Unity's NavMeshAgent: it walks straight, with no navigation mesh.
namespace UnityEngine.AI;

public class NavMeshAgent : Behaviour
{
    public bool isStopped;
    public float speed = 3.5f;
    Vector3? target;

    public Vector3 destination => target ?? transform.position;

    public void SetDestination(Vector3 point) => target = point;

    void Update()
    {
        var distance = Vector3.Distance(transform.position, destination);
        // No acceleration or stopping distance, unlike a real agent.
        if (!isStopped && distance > 0)
            transform.position = Vector3.Lerp(transform.position, destination, speed * Time.deltaTime / distance);
    }
}
