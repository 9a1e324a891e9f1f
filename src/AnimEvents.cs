/*
 * Lets an animation event on this object destroy the object itself.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour {

	public void SelfDestroy() {
		Destroy(gameObject);
	}
}
