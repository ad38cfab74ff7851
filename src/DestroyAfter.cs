using UnityEngine;

public class DestroyAfter : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Destroy", time);
    }

    /// <summary>
    /// The name must match the string passed to Invoke, or the timer never fires.
    /// </summary>
    void Destroy()
    {
        Destroy(this.gameObject);
    }
}
