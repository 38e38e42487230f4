/*
 * Hands out 0 to count−1 in random order without repeats; reset must run first, and drawing past
 * count fails.
 */
using UnityEngine;
using System.Collections;

public class MathHelper
{
	public ArrayList nums;

	public MathHelper ()
	{		
	}
	
	public void reset (int count)
	{
		nums = new ArrayList ();
		for (int i = 0; i < count; i++)
			nums.Add (i);
	}

	public int getNextRandom ()
	{
		int randomIndex = Random.Range (0, nums.Count);
		int num = (int)nums [randomIndex];
		nums.RemoveAt (randomIndex);
		return num;
	}
}
