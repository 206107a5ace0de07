/*
 * Holds only an inspector integer, invers; its Start and Update are empty.
 */
using UnityEngine;

public class ButtonLeftRightAnimation : MonoBehaviour {

	public int invers;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
