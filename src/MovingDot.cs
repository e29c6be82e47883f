/*
 * Moves a dot on a horizontal sine sweep while easing its height toward yPos. Reposition shows one
 * of two impact objects at the dot's spot, then lifts the dot 20 units and picks a new target
 * height above PlayerDot.
 */
using System;
using UnityEngine;


using Spine;


public class MovingDot : BaseClass
{
	public float speed = 1.5f;
	public float yPos;
    public bool turn;
    public float rotate;
	
	public BaseClass impact;
	public BaseClass impactPerfect;
	
	void OnEnable()
	{
		speed = UnityEngine.Random.Range(1.5f, 2);
		// Each impact object becomes a sibling rather than a child of the dot, so it stays where
		// it was placed when the dot moves.
		impact.tc.parent = tc.parent;
		impact.gc.SetActive (false);
		impactPerfect.tc.parent = tc.parent;
		impactPerfect.gc.SetActive (false);
	}
	
	void Update()
	{
        var previousX = tc.position.x;

		// x stays within -5..5; with speed 2, one full sweep takes about 3.14 seconds.
		tc.position = new Vector3(Mathf.Sin(Time.time * speed) * 5, Mathf.Lerp(tc.position.y, yPos, BackBone.deltaTime * 8), 0);

        if (turn)
        {
            // A falling x means the dot moved left, which gets scale 1; moving right mirrors it to
            // -1.
            if (previousX > tc.position.x)
            {
                tc.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                tc.localScale = new Vector3(-1, 1, 1);
            }
        }

        if (rotate != 0)
            tc.eulerAngles += new Vector3(0, 0, rotate * BackBone.deltaTime);
	}
	
	public void Reposition (bool perfectHit)
	{
		if (perfectHit)
		{
			impactPerfect.tc.position = tc.position;
			// Switching the object off and then on restarts it even if it was still active from an
			// earlier hit.
			impactPerfect.gc.SetActive (false);
			impactPerfect.gc.SetActive (true);
		}
		else
		{
			impact.tc.position = tc.position;
			impact.gc.SetActive (false);
			impact.gc.SetActive (true);
		}
		
		// The int overload of Random.Range excludes its max, so the new height is 4 to 9 units
		// above the player.
		yPos = PlayerDot.instance.tc.position.y + UnityEngine.Random.Range (4, 10);
		
		// The jump happens after yPos is set, so the dot then eases back down from 20 units higher
		// toward its new target.
		tc.position += new Vector3 (0, 20, 0);
		
		speed = UnityEngine.Random.Range(1.5f, 5);
	}
}
