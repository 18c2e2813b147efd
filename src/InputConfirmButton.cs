/*
 * Confirm button for a name-entry overlay. Each frame it enables or disables its collider, and
 * changes its look, to match whether the text field accepts the input. A click sends the text to
 * Leaderboard.CreateUser and shows a loading icon until the result appears as a message.
 */
using UnityEngine;

public class InputConfirmButton : MonoBehaviour {
    public TextField textField;
    public Sprite normalSprite, disabledSprite;

    public Color normalColor = Color.white;
    public Color disabledColor = Color.black;

    public TextMesh messageText;

    public Transform loadingIcon;

    SpriteRenderer spriteRenderer;

	void Start () {
        // Starts unclickable until the first Update sees accepted input.
        collider2D.enabled = false;
        spriteRenderer = GetComponent<SpriteRenderer>();
	}

    void Update()
    {
        if (textField.inputAccepted)
        {
            switchButtonState(true);
        }
        else
        {
            switchButtonState(false);
        }
    }

      

    void OnMouseUp()
    {
        messageText.text = string.Empty;
        loadingIcon.gameObject.SetActive(true);
        Leaderboard.CreateUser(textField.inputText.text, delegate(bool success, int errorcode)
        {
            if (success)
            {
                messageText.text = "Success!";
                LeaderboardButton.ShowLeaderboard();
                loadingIcon.gameObject.SetActive(false);
            }
            else
            {
                // Maps callback codes to messages. -101 comes from CreateUser catching an
                // App42Exception, while -1 (a name already stored on this device) falls through to
                // the generic message.
                if (errorcode == 2001)
                {
                    messageText.text = "Username already taken!";
                }
                else if (errorcode == -101)
                {
                    messageText.text = "Please choose another name";
                }
                else
                {
                    messageText.text = "Sorry, please try again later!";
                }
                loadingIcon.gameObject.SetActive(false);
            }
        });
    }

    void switchButtonState(bool enabled)
    {
        collider2D.enabled = enabled;
        // If either sprite is unassigned, the state is shown by tinting instead of swapping
        // sprites.
        if (normalSprite == null || disabledSprite == null)
            spriteRenderer.color = enabled ? normalColor : disabledColor;
        else
            spriteRenderer.sprite = enabled ? normalSprite : disabledSprite;
    }
}
