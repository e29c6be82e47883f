/*
 * Pages through content horizontally by dragging with a single pointer; page n rests at x = -n ×
 * pageSize, and the number of pages is the length of dots. While dragging, position follows the
 * pointer up to half a page past either end. On release it settles on the nearest page, or, if
 * that is still the current page, moves one page in the direction of a quick drag. Each frame the
 * dots fade toward their active or inactive colours and the position of tc eases toward position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Spine {
public class PageScroller : BaseClass {

	public bool scrolling;
	private float prevX;
	public float position;
	public float pageSize = 15;
	public int page;
	public ColorFollower[] dots;
	public ColorFollower.ColorInfo dotActive, dotInactive;

	/// <summary>
	/// Keeps at most the last ten per-frame drag deltas; their sum decides a flick on release.
	/// </summary>
	public List<float> prevDeltas = new List<float>();
	
	// -------------------------------------------------------------------------------------------------------
	
	public PageScroller () {}

	void Awake() {
		// Placed directly on the start page, without easing.
		position = -page * pageSize;
		tc.position = new Vector3(position, tc.position.y, tc.position.z);
	}

	void OnDisable() {
		scrolling = false;
		position = -page * pageSize;
		tc.position = new Vector3(position, tc.position.y, tc.position.z);
	}

	// -------------------------------------------------------------------------------------------------------
	// virtual
	
	void Update() {
		if (!scrolling) {
			position = -page * pageSize;
			// While a second touch is down, a drag neither starts nor continues.
			if (Input.GetMouseButton(0) && Input.touchCount < 2) {
				scrolling = true;
				prevDeltas.Clear();
				prevX = mc.ScreenToWorldPoint(Input.mousePosition).x;
			}
		} else {
			if (Input.GetMouseButton(0) && Input.touchCount < 2) {
				float newX = mc.ScreenToWorldPoint(Input.mousePosition).x;
				float delta = newX - prevX;
				prevDeltas.Add(delta);
				if (prevDeltas.Count > 10) { prevDeltas.RemoveAt(0); }
				position += delta;
				if (position > pageSize / 2) { position = pageSize / 2; }
				// With pageSize 15 and four dots, position stays between -52.5 and 7.5.
				if (position < -(dots.Length - 1) * pageSize - pageSize / 2) { position = -(dots.Length - 1) * pageSize - pageSize / 2; }
				prevX = newX;
			} else {
				// For position -20 and pageSize 15, -position / pageSize is 1.33, which rounds to
				// page 1.
				int tempPage = (int)Mathf.Round(-position / pageSize);
				if (page != tempPage) {
					page = tempPage;
				} else {
					float totalDelta = 0;
					for (int i = 0; i < prevDeltas.Count; i++) { totalDelta += prevDeltas[i]; }
					// Negative when the content sits right of the page's rest point; a rightward
					// drag (sum above 1) then goes back a page, and a leftward drag with the
					// content to the left goes forward.
					float overshoot = -position - page * pageSize;
					if (totalDelta > 1 && overshoot < 0) { page--; }
					if (totalDelta < -1 && overshoot > 0) { page++; }
				}
				if (page < 0) { page = 0; }
				if (page >= dots.Length) { page = dots.Length - 1; }
				scrolling = false;
			}
		}

		for (int i = 0; i < dots.Length; i++) {
			if (i == page) {
				dots[i].color.Lerp(dotActive, BackBone.deltaTime * 5f);
			} else {
				dots[i].color.Lerp(dotInactive, BackBone.deltaTime * 5f);
			}
		}
		tc.position = Vector3.Lerp(tc.position, new Vector3(position, tc.position.y, tc.position.z), BackBone.deltaTime * 10f);
	}

	/// <summary>
	/// Jumps to a page given as an integer string; the view eases there in Update, and the page is
	/// clamped only when a drag is released.
	/// </summary>
	void SetPage(string page) {
		scrolling = false;
		prevDeltas.Clear();
		this.page = int.Parse(page);
	}
}

}
