// Replacement for the A* Pathfinding Project (AstarPath, Pathfinding.AIPath,
// Pathfinding.AIDestinationSetter). A full graph search would outgrow its callers: Scan rebuilds
// nothing and says so, and the agent walks straight to its destination at a fixed speed.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    void Awake()
    {
        active = this;
    }

    public void Scan()
    {
        Debug.Log("graph scanned");
    }
}

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 5;
        public bool canMove = true;
        public bool canSearch = true;
        public Vector3 destination = new Vector3(float.NaN, 0, 0);
        Vector3 goal = new Vector3(float.NaN, 0, 0);

        // A new destination is taken only while searching; the agent walks only while it can move,
        // turning about the vertical axis to face the way it walks.
        void Update()
        {
            if (canSearch) goal = destination;
            if (!canMove || float.IsNaN(goal.x)) return;
            Vector3 way = goal - transform.position;
            way.y = 0;
            if (way != Vector3.zero) transform.rotation = Quaternion.LookRotation(way);
            transform.position = Vector3.MoveTowards(transform.position, goal, maxSpeed * Time.deltaTime);
        }

        public override string ToString() => base.ToString() + (canMove ? "" : " stopped") + (canSearch ? "" : " not searching");
    }

    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform targetASTAR;

        void Update()
        {
            if (targetASTAR != null) GetComponent<AIPath>().destination = targetASTAR.position;
        }
    }
}
