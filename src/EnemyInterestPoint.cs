using System.Collections.Generic;
using UnityEngine;

public class EnemyInterestPoint : MonoBehaviour
{
    public List<EnemyInterestPoint> neighbours = new List<EnemyInterestPoint>();
    public Door door;
    public int doorPathIdx;
    public List<Enemy> occupied = new List<Enemy>();

    // A captured, destroyed enemy no longer blocks the point.
    public bool IsOccupied => occupied.Exists(e => e);
}
