/*
 * Clears pc and turns its emission on whenever the component is enabled, and turns emission off
 * again when it is disabled.
 */
using UnityEngine;

namespace Spine {
public class ParticleReactivator : BaseClass {

	// -------------------------------------------------------------------------------------------------------

	public ParticleReactivator () {}


	// -------------------------------------------------------------------------------------------------------
	// virtual

	void OnEnable() {
		pc.Clear();
		pc.enableEmission = true;
	}

	void OnDisable() {
		pc.enableEmission = false;
	}
}
}
