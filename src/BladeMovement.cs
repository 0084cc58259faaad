using UnityEngine;

public class BladeMovement : MonoBehaviour {
	/// <summary>
	/// Start Blade movement method.
	/// </summary>
	[Header("Start Time to Invoke")]
	[SerializeField]float startInvoke;
	/// <summary>
	/// The blade Y axis value.
	/// </summary>
	[Header("Value of Y Axis")]
	[SerializeField]float valueYAxis;
	/// <summary>
	/// The blade duration to complete the move.
	/// </summary>
	[Header("Duration Time")]
	[SerializeField]float durationTime;
	/// <summary>
	/// The delay time between two moves.
	/// </summary>
	[Header("Delay Time")]
	[SerializeField]float delayTime;

	// Use this for initialization
	void Start () {
		// Called by name, so the string must match BladeMovementMethod; a rename leaves the blade
		// still.
		Invoke("BladeMovementMethod",startInvoke);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Blade the movement method.
	/// </summary>
	void BladeMovementMethod(){
		// "y" is an absolute target height, not an offset; x and z stay put while pingPong loops
		// forever.
		iTween.MoveTo(gameObject, iTween.Hash("y", valueYAxis, "time", durationTime, "loopType", "pingPong", "delay", delayTime, "easeType", iTween.EaseType.easeInQuad)); 
	}
}
