/*
 * At start, replaces the text's font with an entry from the font set named setName and rescales
 * characterSize so the text keeps its intended size. It can also switch the font texture to point
 * filtering and, if move is set, snap the object to whole screen pixels once.
 */
using UnityEngine;

namespace Spine {
public class FontChooser : BaseClass {

public string setName;
public bool numOnly;
public bool move;
public bool useDoubleSizedFonts;
public bool pointFiltering;


// -------------------------------------------------------------------------------------------------------

public FontChooser () {}


// -------------------------------------------------------------------------------------------------------
// virtual

void Start() {

	float desiredSize = txt.font.fontSize * txt.characterSize * 10;
	float unityFontSize = 1f / mct.InverseTransformPoint(mc.ScreenToWorldPoint(new Vector2(Screen.width / 2f + 1, Screen.height / 2f + 1))).x / 100f;
	float scaleDesired = Mathf.Round(desiredSize * unityFontSize * 100) / 100;

	BackBone.FontSet.FontDefinition[] defs = BackBone.fontSetDictionary[setName].fonts;
	float distance = float.MaxValue;
	// Stays 0 when no definition is large enough, so the first font is the fallback.
	int bestIndex = 0;
	for (int i = 0; i < defs.Length; i++) {
		// A definition qualifies when its size, divided by fontScale and by 2 for double-sized
		// fonts, reaches scaleDesired; among those, the smallest size minus scaleDesired wins.
		if (defs[i].size / ((useDoubleSizedFonts ? 2f : 1f) * BackBone.instance.fontScale) >= scaleDesired) {
			float tempDistance = defs[i].size - scaleDesired;
			if (tempDistance < distance) {
				distance = tempDistance;
				bestIndex = i;
			}
		}
	}
	// For desiredSize 20 and a chosen size of 40, characterSize becomes 0.1 × 20 / 40 = 0.05.
	float scaleUsed = 0.1f * (desiredSize / defs[bestIndex].size);

	if(numOnly && defs[bestIndex].fontNumOnly != null){
		txt.font = defs[bestIndex].fontNumOnly;
	}else{
		txt.font = defs[bestIndex].font;
	}
	txt.characterSize = scaleUsed;
	rc.material = txt.font.material;
	if (pointFiltering) { txt.font.material.mainTexture.filterMode = FilterMode.Point; }

	if (move) {
		Vector3 pos = mc.WorldToScreenPoint(tc.position);
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos = mc.ScreenToWorldPoint(pos);
		pos.z = tc.position.z;
		tc.position = pos;
		// Cleared so the pixel snap happens only once.
		move = false;
	}
}

void Update() {}

}
}
