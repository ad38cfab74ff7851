using UnityEngine;

/// <summary>
/// Holds no state or logic; both callbacks below are empty.
/// </summary>
public class EnemyGraph : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
