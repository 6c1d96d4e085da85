/*
 * Spins its own object about z each frame, at a speed copied once from LineController.Instance in
 * Start.
 */
using UnityEngine;

public class LineRotation : MonoBehaviour {

	Vector3 rotation;
	float velocityRotation;
	void Start () {
		rotation = Vector3.zero;
		velocityRotation = LineController.Instance.velocityRotation;
	}
	
	void Update () {
		Rotation(this.gameObject);
	}

	void Rotation(GameObject go)
    {
        rotation.z = Time.deltaTime * velocityRotation;
        go.transform.Rotate(rotation);
    }
}
