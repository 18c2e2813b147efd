/*
 * Moves the object once in Start to the top or bottom and the left or right edge of a main-camera
 * view centred at the origin, inset by the margins. Any other string leaves that axis unchanged.
 */
using UnityEngine;

public class Reposition : MonoBehaviour {

    public float verticalMargin, horizontalMargin;

    public string verticalReposition, horizontalReposition;

    float _worldVerticalLength, _worldHorizontalLength;

	// Use this for initialization
	void Start () {
        _worldVerticalLength = Camera.main.camera.orthographicSize*2;
        // orthographicSize is half the view height. With size 5 on a 1920x1080 screen, the view is
        // 10 by about 17.8, so "top" with margin 1 sets y to 4.
        _worldHorizontalLength = _worldVerticalLength * Screen.width / Screen.height;

        reposition();
	}
	
    void reposition()
    {
        Vector3 position = transform.position;

        //Vertical
        if(verticalReposition == "top")
            position.y = +_worldVerticalLength / 2 - verticalMargin;
        else if (verticalReposition == "bottom")
            position.y = -_worldVerticalLength / 2 + verticalMargin;

        //Horizontal
        if (horizontalReposition == "left")
            position.x = -_worldHorizontalLength / 2 + horizontalMargin;
        else if (horizontalReposition == "right")
            position.x = _worldHorizontalLength / 2 - horizontalMargin;
        
        transform.position = position;
    }
}
