/*
 * Calls Deaded on any entering collider that carries IDead.
 */
using UnityEngine;

public class Spike : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D coll) {
        IDead iD = coll.GetComponent<IDead>();
        if (iD != null)
        {
			iD.Deaded();
        }
	}
}
