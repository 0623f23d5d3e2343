/*
 * Keeps a snow particle emitter in front of a target and switches it on and off at intervals while
 * the player is outside. Two paths share snowFlakesEnabled: the coroutine flips it every
 * snowFlakesInterval_secs, and Update flips it whenever Time.time is an exact multiple of that
 * interval. Update then plays or stops the particles to match. While the player is inside a house,
 * both paths stop the particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnowflakesScript : MonoBehaviour
{

    [SerializeField]
	private GameObject target;
    [SerializeField]
    private ParticleSystem snowflakesParticle;
    private float snowFlakesCooldown;
    public float offsetForward = 10f;
    public float offsetY = 5f;
    private bool snowFlakesEnabled = false;
    
    void Update()
    {
        if (Managers.playerManager.insideHouse)
        {
            if (snowflakesParticle.isPlaying) snowflakesParticle.Stop();
        }
        else
        {
            // Float modulo is zero only on frames where Time.time lands exactly on a multiple,
            // e.g. 60.0 with an interval of 30; such a frame adds one more flip.
            if (Time.time % Managers.seasonManager.snowFlakesInterval_secs == 0)
            {
                if (!snowFlakesEnabled) snowFlakesEnabled = true;
                else snowFlakesEnabled = false;
            }

            if (snowFlakesEnabled)
            {
                if (!snowflakesParticle.isPlaying) snowflakesParticle.Play();
            }
            else if (snowflakesParticle.isPlaying) snowflakesParticle.Stop();

            // With the defaults, the emitter sits 10 units ahead of the target and 5 units up; it
            // is moved only while the player is outside.
            transform.position = target.transform.position + target.transform.forward * offsetForward + Vector3.up * offsetY;
        }
    }

    void Start()
    {
        StartCoroutine(SnowFlakesCor());
    }

    IEnumerator SnowFlakesCor()
    {
        while (true)
        {
            // Waits frame by frame while the player is inside, then flips the state as soon as the
            // player leaves.
            while (Managers.playerManager.insideHouse)
            {
                if (snowflakesParticle.isPlaying) snowflakesParticle.Stop();
                yield return null;
            }

            if (!snowFlakesEnabled)
            {
                snowFlakesEnabled = true;
                snowflakesParticle.Play();
            }
            else
            {
                snowFlakesEnabled = false;
                snowflakesParticle.Stop();
            }
            // The interval is read again on each pass, so a change to it applies from the next
            // wait.
            yield return new WaitForSeconds(Managers.seasonManager.snowFlakesInterval_secs);
        }
    }

}
