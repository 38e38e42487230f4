/*
 * Swaps the overlay screens: every Show method hides all direct children of this object, then
 * turns on the background and one chosen panel, so whatever was open before is closed.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {

    public GameObject dialogBg;
    public GameObject dialogLoading;
    public GameObject dialogStarting;
    public GameObject dialogPaused;
    public GameObject dialogFinishedMessage;
    public GameObject dialogFinished;

    public void ShowLoadingDialog(){
        // Clear has to come first: if the background and panel are children, activating them
        // before Clear would switch them straight back off.
        this.Clear();
        this.dialogBg.SetActive(true);
        this.dialogLoading.SetActive(true);
    }

    public void ShowStartingDialog() {
        this.Clear();
        this.dialogBg.SetActive(true);
        this.dialogStarting.SetActive(true);
    }    

    public void ShowPausedMenu(){
        this.Clear();
        this.dialogBg.SetActive(true);
        this.dialogPaused.SetActive(true);
    }

    public void ShowGameOverTitle() {
        this.Clear();
        this.dialogBg.SetActive(true);
        this.dialogFinishedMessage.SetActive(true);
    }

    public void ShowGameOverMenu() {
        this.Clear();
        this.dialogBg.SetActive(true);
        this.dialogFinished.SetActive(true);
    }

    public void Clear(){
        // Only direct children are touched; deeper descendants keep their own active flags.
        for (int i = 0; i < this.transform.childCount; i++){
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
