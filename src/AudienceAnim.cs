/*
 * Cycles through the frames list forever, showing one object at a time for `time` seconds. The
 * first frame is shown as soon as Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudienceAnim : MonoBehaviour {

	public List<GameObject> frames;

	public float time=0.65f;

	IEnumerator ChangeAnim () {
		while (true) {
			for (int i =0; i< frames.Count; i++) {
				frames[i].SetActive(true);
				// A frame stays active only while the coroutine waits, then it is hidden before
				// the next frame is shown.
				yield return new WaitForSeconds(time);
				frames[i].SetActive(false);
			}
		}
	}

	void Start () {
		StartCoroutine(ChangeAnim());
	}
}
