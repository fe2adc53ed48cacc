/*
 * Moves this object after a target in each physics step, easing its position with SmoothDamp and
 * its rotation with Slerp.
 */
using UnityEngine;

public class CameraFollow : Singleton<CameraFollow>
{
	public Transform target;
	Vector3 offset;
	[SerializeField] float smoothMoveTime = 0.25f;
	[SerializeField] float smoothRotateTime = 0.5f;
	Vector3 currentVelocity = Vector3.zero;
	Vector3 targetPosition = Vector3.zero;

	void Start()
	{
		transform.position = target.position;
		// The position was just set to the target's, so the offset comes out as zero.
		offset = transform.position - target.position;
	}
	void FixedUpdate()
	{
		Rotation();
		Movement();
	}

	void Movement()
	{
		targetPosition = target.position + offset;
		transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref currentVelocity, smoothMoveTime);
	}
	void Rotation()
	{
		// The blend factor is the step time times smoothRotateTime, e.g. 0.02 × 0.5 = 0.01 of the
		// remaining turn per step.
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, Time.deltaTime * smoothRotateTime);
	}
}
