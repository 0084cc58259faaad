using UnityEngine;

public class RotateObject : MonoBehaviour {
	/// <summary>
	/// Rotation Speed set method.
	/// </summary>
	[Header("Rotation Speed")]
	[SerializeField]float rotationsPerMinute;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// 360° per turn over 60 s gives 6°/s per rpm, so 10 rpm turns 60°/s. The minus reverses
		// the direction.
		transform.Rotate(0,-6 * rotationsPerMinute * Time.deltaTime,0); 
	}
}
