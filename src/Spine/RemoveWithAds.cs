/*
 * Deactivates the object through gc as soon as BackBone.adsDisabled is true, checking once on
 * Awake and then every frame.
 */
using UnityEngine;

namespace Spine {
public class RemoveWithAds : BaseClass {
	
	// -------------------------------------------------------------------------------------------------------
	
	public RemoveWithAds() {}


	// -------------------------------------------------------------------------------------------------------
	// virtual

	void Awake() {
		// Runs the check before the first frame, so the object is hidden from the start when ads
		// are already off.
		Update();
	}

	void Update() {
		if (BackBone.adsDisabled) {
			gc.SetActive(false);
		}
	}
}

}
