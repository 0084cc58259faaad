using UnityEngine;

public class pendulum : MonoBehaviour {
	/// <summary>
	/// Start time to invoke.
	/// </summary>
	[SerializeField] float startTime;
	/// <summary>
	/// The pendulum completion time.
	/// </summary>
	[SerializeField] float completionTime;
	/// <summary>
	/// The angle at which pendulum rotates to.
	/// </summary>
	[SerializeField] float rotationAngle;

	// Use this for initialization
	void Start () {
		Invoke("PendulumRotation", startTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Pendulum rotation method.
	/// </summary>
	void PendulumRotation(){
		// Swings back and forth between the starting z angle and rotationAngle, not symmetrically
		// about zero. completionTime covers one direction.
		iTween.RotateTo(gameObject, iTween.Hash("z",rotationAngle, "time",completionTime, "easetype","linear", "looptype",iTween.LoopType.pingPong));
	}
}
