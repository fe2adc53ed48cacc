/*
 * Plays and stops the player's movement sound and particles on request. The sound ends with a
 * half-second volume fade rather than an abrupt stop. c_fadeVolume holds the running fade so only
 * one runs at a time. When the sound is not playing, PlayMovementSound stops any stored fade and
 * restarts at full volume.
 */
using System.Collections;
using UnityEngine;

public class PlayerFX : MonoBehaviour
{
    [SerializeField] private ParticleSystem movementParticles;
    [SerializeField] private AudioSource audioSource;
    private Coroutine c_fadeVolume;

    private void Awake()
    {
        // Replaces any Inspector-assigned audio source with the one on this GameObject.
        audioSource = GetComponent<AudioSource>();
    }
    
    public void PlayMovementSound()
    {
        if (!audioSource.isPlaying)
        {
            if(c_fadeVolume != null)
                StopCoroutine(c_fadeVolume);

            // A stopped fade may have left the volume low, so it is reset before playing.
            audioSource.volume = 1f;
            audioSource.Play();
        }
    }

    public void StopMovementSound()
    {
        // One fade at a time: this is called every physics step while there is no movement input.
        if (audioSource.isPlaying && c_fadeVolume == null)
        {
            c_fadeVolume = StartCoroutine(FadeVolume());
        }
    }

    private IEnumerator FadeVolume()
    {
        float counter = 0f;
        float timeToReachTargetValue = 0.5f;
        // The fade starts from the current volume; from 1, after 0.25 seconds it is 0.5.
        float startingVolume = audioSource.volume;
        float targetVolume = 0f;

        while (counter < timeToReachTargetValue)
        {
            audioSource.volume = Mathf.Lerp(startingVolume, targetVolume, counter / timeToReachTargetValue);
            counter += Time.deltaTime;
            yield return null;
        }
        audioSource.volume = targetVolume;
        // Stopping here makes isPlaying false, so PlayMovementSound can start the sound again.
        audioSource.Stop();
        // Clearing the handle lets StopMovementSound start a new fade next time.
        c_fadeVolume = null;
    }

    public void PlayMovementParticles()
    {
        movementParticles.Play();
    }

    public void StopMovementParticles()
    {
        movementParticles.Stop();
    }
}
