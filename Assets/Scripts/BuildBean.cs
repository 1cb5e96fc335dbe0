/*
 * Holds a building's level, ID and owner; reset clears level and owner.
 */
using UnityEngine;

public class BuildBean 
{
	public int buildLv;
	public int buildID;
	public int forWho = -1;
	public void reset()
	{
		forWho = -1;
		buildLv = 0;
	}
}
