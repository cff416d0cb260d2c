/*
 * Shows or hides the GameObject carrying this component by toggling its active state.
 */
using UnityEngine;

public class congratWindow : MonoBehaviour {

	public void Close(){

		gameObject.SetActive (false);
	}

	public void Call(){
	
		gameObject.SetActive (true);
	
	}

}
