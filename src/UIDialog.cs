/*
 * A message dialog: Show reveals the background panel and can also set the message. The close
 * button hides the panel and then runs the optional onCloseClicked callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIDialog : MonoBehaviour
{
    public delegate void OnCloseClicked();

    public Text message;
    public Button btnClose;

    public GameObject background;

    public OnCloseClicked onCloseClicked;

    void Awake()
    {
        // The listener is wired in Awake, so it is in place before Start hides the panel.
        btnClose.onClick.AddListener(() => CloseClicked());
    }

    void Start ()
    {
		// The dialog starts hidden, so a Show call made before this Start runs is undone.
		background.SetActive(false);
    }
	
	public void Show(String message)
	{
		this.message.text = message;
		background.SetActive(true);
	}

    public void Show()
    {
        background.SetActive(true);
    }

    public void CloseClicked()
    {
        background.SetActive(false);

        // The callback is optional; with none assigned, closing only hides the panel.
        if (onCloseClicked != null)
        {
            onCloseClicked();
        }
    }
};
