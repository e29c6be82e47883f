using System;
using UnityEngine;

namespace Spine {
/// <summary>
/// Holds a colour that others ease, and puts it on its renderer every frame.
/// </summary>
public class ColorFollower : BaseClass {

	[Serializable]
	public class ColorInfo {
		public Color color = Color.white;

		/// <summary>
		/// Moves toward the other colour by t, clamped to 1, so a t of 1 or more copies it.
		/// </summary>
		public void Lerp(ColorInfo to, float t) {
			color = t >= 1 ? to.color : Color.Lerp(color, to.color, t);
		}
	}

	public ColorInfo color = new ColorInfo();

	// -------------------------------------------------------------------------------------------------------
	// virtual

	void Update() {
		if (rc != null) { rc.material.color = color.color; }
	}
}
}
