/*
 * Declares an empty Preferences class holding a nested attribute type, PrefAttribute, that has no
 * members.
 */
using System;

public class Preferences
{
	public Preferences ()
	{
	}

	public class PrefAttribute : Attribute {
		
	}
}
