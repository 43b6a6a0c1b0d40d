/*
 * Plays this object's Animation component once, `delay` seconds after Start runs.
 */
using UnityEngine;

public class AnimDelay : MonoBehaviour {
	Animation anim;
	public float delay;
	void Start () {
		anim = GetComponent<Animation>();
		Invoke ("DoAnim",delay);
	}

	void DoAnim () {
		anim.Play();
	}
}
