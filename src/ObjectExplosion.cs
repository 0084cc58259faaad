using UnityEngine;

public class ObjectExplosion : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Explode this instance.
	/// </summary>
	public void ObjectExlode(){
		print("Explosion Called");
		BroadcastMessage("Explode");
		// Children handle Explode first, since the broadcast runs synchronously. Removal happens
		// at the frame's end.
		Destroy(gameObject);
	}
}
