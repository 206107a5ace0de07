/*
 * Only stores an icon sprite; its Start and Update are empty.
 */
using UnityEngine;

public class OnHatIcon : MonoBehaviour {

	public Sprite icon;

	void Start () {
	
	}
	

	void Update () {
	
	}
}
