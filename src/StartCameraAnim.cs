using UnityEngine;

public class StartCameraAnim : MonoBehaviour {
	public GameObject startAnimCam, mainCam;

	public float valuesToMove,timeToComplete;

	// Use this for initialization
	void Awake () {
	 
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void MoveAnimCam()
	{
	}

	void EnableMainCam()
	{
	}
}
