/*
 * Keeps a ring of terrain parts laid end to end along z. When the camera tracker passes the end of
 * the part being driven by a margin, the next part in the ring, with wraparound, is moved to the
 * end of the last active part and becomes the new last active part. Reset lays out every part in a
 * chain from part 0's own start. At least two parts are needed.
 */
using UnityEngine;

public class TerrainController : MonoBehaviour
{
	public PlayerController playerController;
	
	public TerrainPart[] terrainParts;
	
	int lastActiveTerrainPartIndex;
	
	float switchTerrainDeltaZ = 10f;
	
	void Start()
	{
		if(terrainParts.Length < 2)
		{
			// With fewer than two parts the ring cannot recycle, so the object disables itself
			// instead.
			Debug.LogError("there must be at least 2 terrain parts");
			gameObject.SetActive(false);
			
			return;
		}
		
		Reset();
	}
	
	public void Reset()
	{
		for(int i = 0; i < terrainParts.Length; i++)
		{
			// Part 0 keeps its z, and each later part's transform z is set to the end point of the
			// part before it. The loop must run in order because each end point is read after that
			// part has moved.
			float positionZ = (i < 1 ? terrainParts[i].GetStartPositionZ() : terrainParts[i - 1].GetEndPositionZ());
			
			terrainParts[i].transform.position = new Vector3(terrainParts[i].transform.position.x, terrainParts[i].transform.position.y, positionZ);
			terrainParts[i].gameObject.SetActive(true);
		}
		
		// Part 1 is the last active part, which makes part 0 the one being driven.
		lastActiveTerrainPartIndex = 1;
	}
	
	void Update()
	{
		// With the margin of 10, a driven part that ends at z 100 triggers recycling once the
		// tracker is past 110.
		if(playerController.GetCameraTrackerPosition().z > terrainParts[GetDrivingTerrainIndex()].GetEndPositionZ() + switchTerrainDeltaZ)
		{
			// With 3 parts, a last index of 1 recycles part 2, and a last index of 2 wraps around
			// to recycle part 0.
			int oldTerrainPartIndex = (lastActiveTerrainPartIndex + 1) % terrainParts.Length;
			
			// A recycled index above 1 means the last index is at least 1, so the hidden index,
			// the part just behind the last active one, is never negative.
			if(oldTerrainPartIndex > 1)
			{
				terrainParts[lastActiveTerrainPartIndex - 1].gameObject.SetActive(false);
			}
			
			Vector3 oldTerrainPosition = terrainParts[oldTerrainPartIndex].transform.position;
			oldTerrainPosition.z = terrainParts[lastActiveTerrainPartIndex].GetEndPositionZ();
			
			terrainParts[oldTerrainPartIndex].transform.position = oldTerrainPosition;
			
			terrainParts[oldTerrainPartIndex].gameObject.SetActive(true);
			
			lastActiveTerrainPartIndex = oldTerrainPartIndex;
		}
	}
	
	int GetDrivingTerrainIndex()
	{
		// The driven part is the one before the last active part, wrapping to the end of the
		// array. For example, a last index of 0 with 3 parts gives 2.
		int drivingTerrainIndex = lastActiveTerrainPartIndex - 1;
		
		drivingTerrainIndex = (drivingTerrainIndex < 0 ? terrainParts.Length - 1 : drivingTerrainIndex);
		
		return drivingTerrainIndex;
	}
}
