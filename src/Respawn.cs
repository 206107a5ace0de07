using UnityEngine;

/// <summary>
/// Has no behaviour; present only as a component.
/// </summary>
public class Respawn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
