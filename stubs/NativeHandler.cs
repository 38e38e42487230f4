// Stand-in for the game's native Android bridge (its ads and the store page), which can't run
// here: each call logs what the native side is asked to do.
using UnityEngine;

public static class NativeHandler
{
    public static void OnMenuBreak()
    {
        Debug.Log("NativeHandler: show the menu-break ad");
    }

    public static void ToGooglePlay()
    {
        Debug.Log("NativeHandler: open the game's store page");
    }
}
