using UnityEngine;

/// <summary>
/// The ball prefab's script: a ball that touches the floor, tagged Zemin, destroys itself.
/// </summary>
public class Top : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Zemin")
        {
            Destroy(gameObject);
        }
    }
}
