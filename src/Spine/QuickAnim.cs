/*
 * Gives a short pop on enable: after 0.1 seconds the object is scaled up and rotated about z, and
 * then Update eases both back.
 */
using UnityEngine;
using System.Collections;

namespace Spine {

public class QuickAnim : BaseClass {

	public float scale = 1.5f;
	public float rotation = 20f;

	// -------------------------------------------------------------------------------------------------------

    public QuickAnim () {}


    // -------------------------------------------------------------------------------------------------------
	// virtual

	public void OnEnable () {
		StartCoroutine(CoAnim());
	}

	IEnumerator CoAnim () {
		yield return new WaitForSeconds(0.1f);
		tc.localScale = new Vector3(scale, scale, 1);
		tc.eulerAngles = new Vector3(0f, 0f, rotation);
	}

	void Update () {
		// Scale eases toward one and rotation toward zero a little each frame, so the pop fades
		// out smoothly.
		tc.localScale = Vector3.Lerp(tc.localScale, Vector3.one, BackBone.deltaTime * 5f);
		tc.eulerAngles = Vector3.Lerp(tc.eulerAngles, Vector3.zero, BackBone.deltaTime * 5f);
	}
}

}
