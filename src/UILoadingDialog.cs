/*
 * A loading panel whose text can change while it is shown; Show and Clear toggle the background.
 * The close button is hidden in Awake unless IsCloseable is set, SetCloseable can show or hide it
 * later, and clicking it clears the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingDialog : MonoBehaviour
{
    public Text text;
    public GameObject background;
    public Button btnClose;

    public bool IsCloseable;


    void Awake()
    {
        // The listener is attached even when the button starts hidden, so turning it on with
        // SetCloseable later makes it work.
        btnClose.onClick.AddListener(() => CloseClicked());

        if (!IsCloseable)
        {
            btnClose.gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        background.SetActive(true);
    }

    public void Clear()
    {
        background.SetActive(false);
    }

    public void SetText(string text)
    {
        this.text.text = text;
    }

    public void SetCloseable(bool status)
    {
        btnClose.gameObject.SetActive(status);
    }

	public void CloseClicked ()
	{
		Clear ();
	}
};
