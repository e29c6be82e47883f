/*
 * Each time the component is enabled, calls Clear and then Play on the inherited pc member.
 */
using UnityEngine;

public class ParticleSystemEnabler : Spine.BaseClass {

	// -------------------------------------------------------------------------------------------------------
	
	public ParticleSystemEnabler () {}
	
	// -------------------------------------------------------------------------------------------------------
	// virtual
	
	void OnEnable() {
		pc.Clear();
		pc.Play();
	}
}
