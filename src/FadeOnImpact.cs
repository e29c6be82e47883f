/*
 * Keeps a static list of live instances so the static Impact method can reach each one: Impact
 * calls Lerp on cf.color toward impactColor for the instances whose flag matches the impact kind,
 * and Update then lerps cf.color back toward the value captured in Awake.
 */
using System.Collections.Generic;
using UnityEngine;


using Spine;


/// <summary>
/// Fade on impact.
/// </summary>
public class FadeOnImpact : BaseClass
{
    public static List<FadeOnImpact> list = new List<FadeOnImpact>();

    public bool deathImpact = true;
    public bool pointImpact = true;

    public ColorFollower.ColorInfo impactColor;

    ColorFollower.ColorInfo to;

    public static void Impact(bool death)
    {
	for (int a = 0; a < list.Count; a++)
	{
	    if (death && list[a].deathImpact)
	    {
		list[a].cf.color.Lerp(list[a].impactColor, 10);
	    }
	    else if (!death && list[a].pointImpact)
	    {
		list[a].cf.color.Lerp(list[a].impactColor, 10);
	    }
	}
    }

    void Awake()
    {
	// The to field starts as a fresh ColorInfo lerped toward the starting cf.color, giving Update
	// a value to return to.
	to = new ColorFollower.ColorInfo();
	to.Lerp(cf.color, 10);

	// Adding the instance here and removing it in OnDestroy means Impact never iterates over
	// destroyed instances.
	list.Add(this);
    }

    void OnDestroy()
    {
	list.Remove(this);
    }

    void Update()
    {
	cf.color.Lerp(to, BackBone.deltaTime * 3);
    }
}
