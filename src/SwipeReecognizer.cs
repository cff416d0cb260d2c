using UnityEngine;

public class SwipeReecognizer : MonoBehaviour {
	public enum SwipeDirection
	{
		Up,
		Down,
		Right,
		Left
	}
	public bool swiping = false;
	public bool eventSent = false;
	public Vector2 lastPosition;
	[SerializeField]
	GameObject select;
	[SerializeField]
	GameObject warn1, warn2, warn3;

	public bool play;
	Vector3 fp;
	Vector3 lp;
	int dragDistance;
	public bool notstart;


	void Start ()
	{
		// Shorter movements count as taps: on a 1280-pixel screen the limit is 25 pixels.
		dragDistance = Screen.height * 2 / 100; //dragDistance is 2% height of the screen
	}
	
	void Update () {
		if (Input.touchCount == 1) {
			Debug.Log("touch registred");
			Touch touch = Input.GetTouch (0);
		        if (touch.phase == TouchPhase.Began) {
					fp = touch.position;
					lp = touch.position;
					Debug.Log("touch beg" + fp);
					Debug.Log("screen l" + Screen.height / 4);
					Debug.Log("screen h" + (Screen.height - Screen.height / 4));
		        } else if (touch.phase == TouchPhase.Moved) {
					Debug.Log("touch move");
					lp = touch.position;
				} else if (touch.phase == TouchPhase.Ended) { 
					Debug.Log("touch end");
					lp = touch.position;  //last touch
					//Check if drag distance is greater than 2% of the screen height
					if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) {//It's a drag
						//check if the drag is vertical or horizontal
						if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) { //If the horizontal movement is greater than the vertical movement...
							// A finger moving right shows the previous level, and a finger moving
							// left shows the next one.
							if (lp.x > fp.x) {  //If the movement was to the right)...
								//Right swipe
								if (!select.GetComponent<SelectController>().transitionLeft && !select.GetComponent<SelectController>().transitionRight) {
									Debug.Log("Right Swipe");
									// A manual swipe cancels any pending slide to a newly opened
									// level.
									select.GetComponent<SelectController>().shiftAfterOpen = false;
									PlayerPrefs.SetInt("wasOpened", 0);
									select.GetComponent<SelectController>().Left();
								}
								} else { //Else if the movement was to the left)...
									//Left swipe
									if (!select.GetComponent<SelectController>().transitionRight && !select.GetComponent<SelectController>().transitionLeft) {
										Debug.Log("Left Swipe");
										select.GetComponent<SelectController>().shiftAfterOpen = false;
										PlayerPrefs.SetInt("wasOpened", 0);
										select.GetComponent<SelectController>().Right();
									}
							   }
						} else { //the vertical movement is greater than the horizontal movement
							if (lp.y > fp.y) { //If the movement was up
								//Up swipe
								Debug.Log("Up Swipe");
							} else { //Down swipe
								Debug.Log("Down Swipe");
							}
						}
					} else //No Drag => Touch
					{
						// Taps count only in the middle half of the screen height, so taps on the
						// top and bottom bars do not start a level.
						if ((fp.y < Screen.height - Screen.height / 4) && (fp.y > Screen.height / 4)) {
							play = true;
							select.GetComponent<SelectController>().Play();
							Debug.Log("Tap");
						}
					}

				} else if (touch.phase == TouchPhase.Canceled) {
					notstart = false;
				}
			}
	}
}
