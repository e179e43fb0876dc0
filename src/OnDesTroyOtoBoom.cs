using UnityEngine;

/// <summary>
/// A tower's kill sets Killed to 1 just before the OtoBoom goes back to the pool; it then leaves its
/// Boom effect where it was, and comes back unkilled.
/// </summary>
public class OnDesTroyOtoBoom : MonoBehaviour
{
    public int Killed;
    public GameObject Boom;

    void OnDisable()
    {
        if (Killed == 1)
        {
            Boom.Spawn(transform.position, Quaternion.identity);
            Killed = 0;
        }
    }
}
