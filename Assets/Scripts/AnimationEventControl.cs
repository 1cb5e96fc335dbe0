/*
 * Deactivates its own GameObject when an animation event calls close.
 */
using UnityEngine;


public class AnimationEventControl : MonoBehaviour {

	public void close()
	{
		this.gameObject.SetActive(false);
	}
}
