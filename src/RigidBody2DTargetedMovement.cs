/*
 * Each physics step, pushes the Rigidbody2D toward destination at speed units per second. It
 * zeroes velocity once within proximityDistance.
 */
using UnityEngine;

public class RigidBody2DTargetedMovement : MonoBehaviour {
	public float speed = 1;
	public float proximityDistance = 0.01f;
	public Vector3 destination = Vector3.zero;

	void Start() {
        // A zero destination means hold the starting position.
        if (destination == Vector3.zero)
        {
            destination = transform.position;
        }
	}

    void FixedUpdate()
    {
		if (ReachedDestination(destination)) {
			rigidbody2D.velocity = Vector3.zero;
		} else {
			Vector3 direction = speed * (destination - transform.position).normalized * Time.fixedDeltaTime;
			// Clamps the step so it never overshoots. At speed 1 and fixedDeltaTime 0.02 a step is
			// 0.02, but with 0.01 left it moves just 0.01.
			if (direction.magnitude > (destination - transform.position).magnitude) {
				direction = destination - transform.position;
			}
			rigidbody2D.MovePosition(rigidbody2D.position + (Vector2)direction);
		}
    }
    
    public bool ReachedDestination(Vector3 targetPosition) {
		return Vector3.Distance(transform.position, targetPosition) < proximityDistance;
    }
}
