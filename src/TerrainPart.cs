/*
 * Reports a terrain segment's world z extent from its start and end marker objects. The values are
 * read live, so they follow the part when TerrainController moves it.
 */
using UnityEngine;

public class TerrainPart : MonoBehaviour
{
	public GameObject startPoint;
	public GameObject endPoint;
	
	public float Length()
	{
		return endPoint.transform.position.z - startPoint.transform.position.z;
	}
	
	public float GetEndPositionZ()
	{
		return endPoint.transform.position.z;
	}
	
	public float GetStartPositionZ()
	{
		return startPoint.transform.position.z;
	}
}
