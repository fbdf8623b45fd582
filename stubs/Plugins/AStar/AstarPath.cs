// Stand-in for the A* Pathfinding Project (AstarPath, Seeker): there is no graph to scan.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public void Scan() { }
}

public class Seeker : MonoBehaviour { }
