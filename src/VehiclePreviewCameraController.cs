using UnityEngine;

public class VehiclePreviewCameraController : MonoBehaviour
{
	public Transform target;

	private bool isAutoRotating;
	public float rotationSpeed = 5f;

	// Use this for initialization
	void Start ()
	{
		isAutoRotating = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isAutoRotating)
        {
            transform.LookAt(target);
            // Sideways motion while facing the target makes the camera circle it.
            transform.Translate(Vector3.right * rotationSpeed * Time.deltaTime);
        }
	}
}
