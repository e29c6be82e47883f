using UnityEngine;

namespace Spine {
/// <summary>
/// A scale of 1 keeps the object fixed in the world, and 0 moves it with the camera.
/// </summary>
public class Parallax : BaseClass {

    private Vector3 startPos;
    private Transform camTrans;
    public Vector2 scale;

    
    // -------------------------------------------------------------------------------------------------------

	public Parallax () {}


    // -------------------------------------------------------------------------------------------------------
	// virtual

	void Start() {
        startPos = tc.position;
        if (camTrans == null) { camTrans = Camera.main.transform; }
    }

    /// <summary>
    /// Runs in LateUpdate so the camera has already moved this frame.
    /// </summary>
    void LateUpdate () {
    	tc.position = startPos + new Vector3(camTrans.position.x - camTrans.position.x * scale.x, camTrans.position.y - camTrans.position.y * scale.y, 0);
    }

}

}
