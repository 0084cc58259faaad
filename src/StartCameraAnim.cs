using UnityEngine;

public class StartCameraAnim : MonoBehaviour {
	public GameObject startAnimCam, mainCam;

	public float valuesToMove,timeToComplete;

	// Use this for initialization
	void Awake () {
		startAnimCam.SetActive(true);
		mainCam.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		MoveAnimCam();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Moves the start camera to z = valuesToMove, then hands over to the main camera.
	/// </summary>
	void MoveAnimCam()
	{
		iTween.MoveTo(startAnimCam, iTween.Hash("z", valuesToMove, "time", timeToComplete, "easeType", iTween.EaseType.linear));
		Invoke("EnableMainCam", timeToComplete);
	}

	void EnableMainCam()
	{
		startAnimCam.SetActive(false);
		mainCam.SetActive(true);
	}
}
