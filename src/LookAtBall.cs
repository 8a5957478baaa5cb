/*
 * Turns this object every frame to face the target, which TryToFindTarget sets to the Ball-tagged
 * object.
 */
using UnityEngine;

public class LookAtBall : MonoBehaviour
{
	public Transform target;

	public float speed = 5f;

	private void Start()
	{
	}

	public void TryToFindTarget()
	{
		target = GameObject.FindWithTag("Ball").transform;
	}

	private void Update()
	{
		// Copying this object's own y keeps the rotation level, so it turns without tilting.
		Vector3 worldPosition = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
		transform.LookAt(worldPosition);
	}
}
