using UnityEngine;

public class starEnded : MonoBehaviour {
	GameObject select;
	// Update is called once per frame
	void Update () {
		if (select == null) select = GameObject.Find("SelectController");
	}
	/// <summary>
	/// Called when the animation ends; assumes Update has already found the SelectController
	/// object.
	/// </summary>
	public void AnimationEnded () {
		select.GetComponent<SelectController>().shiftAfterOpen = true;
	}
}
