using UnityEngine;


using Spine;


/// <summary>
/// The player's dot. Its control is part of the game, not of these scripts.
/// </summary>
public class PlayerDot : BaseClass
{
	public static PlayerDot instance;

	void Awake()
	{
		instance = this;
	}
}
