/*
 * Placeholder behaviour whose Start does nothing.
 */
using UnityEngine;

public class TestITween : MonoBehaviour
{
	void Start()
	{
    }
}
