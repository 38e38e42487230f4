/*
 * Scrolls the road texture by easing a scroll speed toward a target and adding it into a running
 * UV offset, and publishes four static lane x positions and a velocity range for other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoadController : MonoBehaviour
{
	public static float track1X = -3.3f;
	public static float track2X = -1.2f;
	public static float track3X = 1.2f;
	public static float track4X = 3.3f;

	public GameObject player;

	public static Vector2 minMaxRoadVelocity = new Vector2(0.2f, 1.5f);

	/// <summary>
	/// Starts at 0, so the road scroll accelerates from rest when the scene begins.
	/// </summary>
	float startVelocity;
	Vector2 uvAnimationRate = new Vector2(0.0f, 1.0f);
	string textureName       = "_MainTex";
	Vector2 uvOffset = Vector2.zero;
	float endVelocity = 1f;
	float smoothness = 10f;
    
	private void LateUpdate () 
	{
 		// Eases startVelocity toward endVelocity, at 60 fps about 0.17 of the way each frame.
 		// Negated so the texture scrolls downward.
 		startVelocity = Mathf.Lerp (startVelocity, endVelocity, smoothness * Time.deltaTime);
 		uvAnimationRate.y = -startVelocity;
		
		// The offset keeps growing; at the settled speed of 1 it moves about -1 in y per second.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		// The offset advances even while the renderer is disabled, so the scroll resumes where it
		// would have been.
		if (GetComponent<Renderer>().enabled)
		{
			// Only the first material's offset is changed.
			GetComponent<Renderer>().materials[0].SetTextureOffset (textureName, uvOffset);
		}
	}
	
	/// <summary>
	/// Returns half of the player's 2D rigidbody vertical velocity.
	/// </summary>
	float scalePlayersVelocity()
	{
		return player.GetComponent<Rigidbody2D>().velocity.y * 0.5f;
	}
}
