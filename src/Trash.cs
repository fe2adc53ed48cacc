/*
 * A collectible that bobs between two points until a collider tagged Player touches it. A pickup
 * stops the bobbing, hides it, disables its collider, adds one to GameManager's count, and plays
 * particles and a sound; the first pickup also opens the first-trash menu. Update counts down
 * timeToRespawn seconds, then ActivateTrash shows the piece again and restarts the bobbing.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{
	[SerializeField] float timeToRespawn = 10;
	public Transform upPoint;
	public Transform botPoint;
	public Transform model;
	public ParticleSystem pickedParticles;
	public ParticleSystem idleParticles;
	public float moveTime = 1f;
	bool moveUp = true;
	Collider coll;
	[SerializeField] Renderer rend;
	AudioSource audioSource;
	bool respawn = false;
	/// <summary>
	/// Seconds left before respawn, counted down only while respawn is true.
	/// </summary>
	float counterToRespawn;

	Coroutine c_UpAndDown;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
		coll = GetComponent<Collider>();
	}

	void Start()
	{
		// Gives each piece a random heading around y while keeping its x and z angles.
		model.transform.eulerAngles = new Vector3(model.transform.eulerAngles.x, Random.Range(0, 360), model.transform.eulerAngles.z);
		c_UpAndDown = StartCoroutine(UpAndDownCoroutine());
	}

	private void Update()
	{
		if (respawn)
		{
			// With the default of 10, frames count down about ten seconds, and reactivation
			// happens in the first frame after the counter reaches zero or less.
			if(counterToRespawn > 0)
			{
				counterToRespawn -= Time.deltaTime;
			}
			else
			{
				ActivateTrash();
				respawn = false;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (!StaticInstance<GameManager>.Instance.firstTrashPicked)
			{
				StaticInstance<GameManager>.Instance.firstTrashPicked = true;
				StaticInstance<UIManager>.Instance.ShowFirstTrashMenu(true);
			}

			// PickedCoroutine disables the collider at once, so one pickup cannot trigger a second
			// time.
			StartCoroutine(PickedCoroutine());
		}
	}


	private System.Collections.IEnumerator UpAndDownCoroutine()
	{
		while (true)
		{
			var counter = 0f;
			var startingPos = model.transform.position;
			// moveUp flips after each leg, so the model goes up and down in turn; each leg starts
			// from the current position, so bobbing restarted after respawn continues from where
			// the model stopped.
			var targetPos = moveUp ? upPoint.position : botPoint.position;
			while (counter < moveTime)
			{
				model.transform.position = Vector3.Lerp(startingPos, targetPos, counter / moveTime);
				counter += Time.deltaTime;
				yield return null;
			}
			model.transform.position = targetPos;
			moveUp = !moveUp;
		}
	}

	private System.Collections.IEnumerator PickedCoroutine()
	{
		// Stopping the bobbing before hiding leaves the model where it stopped until ActivateTrash
		// restarts it.
		StopCoroutine(c_UpAndDown);
		coll.enabled = false;
		rend.enabled = false;
		idleParticles.Stop();
		counterToRespawn = timeToRespawn;
		respawn = true;
		StaticInstance<GameManager>.Instance.AddPickedTrash(1);
		yield return PlayAndWaitForParticles();
	}

	public void ActivateTrash()
	{
		pickedParticles.Play();
		coll.enabled = true;
		rend.enabled = true;
		c_UpAndDown = StartCoroutine(UpAndDownCoroutine());
		idleParticles.Play();
	}

	private System.Collections.IEnumerator PlayAndWaitForParticles()
	{
		pickedParticles.Play();
		// The pitch is drawn from 0.85 to 1.15.
		audioSource.pitch = Random.Range(.85f, 1f + .15f);
		audioSource.Play();

		// The wait holds only while both are playing, so whichever finishes first ends it.
		while (pickedParticles.isPlaying && audioSource.isPlaying)
			yield return null;
	}
}
