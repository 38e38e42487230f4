using UnityEngine;

public class MenuBreakCaller : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Calls the native menu-break hook once when this object starts.
		NativeHandler.OnMenuBreak ();
	}
}
