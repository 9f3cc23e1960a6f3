/*
 * Keeps a pause flag on the object that Awake publishes as instance.
 */
using UnityEngine;

public class MApplication : MonoBehaviour {

	public static MApplication instance;

	public bool pause;

	void Awake(){
		instance = this;
	}
}
