/*
 * Shows or hides an information panel together with its close button, and hides both whenever this
 * component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Infopanal : MonoBehaviour {

	public Button close;
	public GameObject panalInformation;

	void Start () {
	
	}

	public void infoOpen(){
		panalInformation.SetActive(true);
		close.gameObject.SetActive(true);
	}

	public void infoClose(){
		panalInformation.SetActive(false);
		close.gameObject.SetActive(false);
	}

	public void OnDisable(){
		infoClose();
	}
}
