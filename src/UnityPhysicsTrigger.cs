/*
 * Forwards 3D collision and trigger callbacks to UnityEvents set in the inspector when the other
 * object's name matches a name in target. That name is recorded in object_name before each event
 * fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UnityPhysicsTrigger : MonoBehaviour
{

	[SerializeField] List<GameObject> target;
	[SerializeField] UnityEvent Enter_Event;
	[SerializeField] UnityEvent Stay_Event;
	[SerializeField] UnityEvent Exit_Event;

	public string object_name { get; private set; }

	void OnCollisionEnter(Collision obj)
	{
		// Matching is by transform name, not by reference, so any object sharing a target's name
		// fires too, and a name listed twice invokes the event twice per callback.
		for (int i=0; i<target.Count; ++i) {
			if (obj.transform.name == target[i].transform.name) {
				// Set before Invoke so listeners can read which object entered, stayed or left.
				object_name = obj.transform.name;
				Enter_Event.Invoke ();
			}
		}
	}

	void OnCollisionStay(Collision obj)
	{
		for (int i=0; i<target.Count; ++i) {
			if (obj.transform.name == target[i].transform.name) {
				object_name = obj.transform.name;
				Stay_Event.Invoke ();
			}
		}
	} 

	void OnCollisionExit(Collision obj)
	{
		for (int i=0; i<target.Count; ++i) {
			if (obj.transform.name == target[i].transform.name) {
				object_name = obj.transform.name;
				Exit_Event.Invoke ();
			}
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		for (int i=0; i<target.Count; ++i) {
			if (obj.transform.name == target[i].transform.name) {
				object_name = obj.transform.name;
				Enter_Event.Invoke ();
			}
		}
	}

	void OnTriggerStay(Collider obj)
	{
		for (int i=0; i<target.Count; ++i) {
			if (obj.transform.name == target[i].transform.name) {
				object_name = obj.transform.name;
				Stay_Event.Invoke ();
			}
		}
	}

	void OnTriggerExit(Collider obj)
	{
		for (int i=0; i<target.Count; ++i) {
			if (obj.transform.name == target[i].transform.name) {
				object_name = obj.transform.name;
				Exit_Event.Invoke ();
			}
		}
	}

}
