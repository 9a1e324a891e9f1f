/*
 * Destroys any object whose 2D collider enters this object's trigger.
 */
using UnityEngine;

public class FruitDestroyer : MonoBehaviour
{
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);
    }
}
