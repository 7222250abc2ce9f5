/*
 * Once other code sets thisCarIsThrown, Update enables the BoxCollider on enemyKiller and starts a
 * coroutine that shows Fire and plays the explosion 1.5 seconds later. While the car is thrown,
 * any Enemy-tagged collider entering its trigger has 100 deducted from its HealthController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowingCarModule : MonoBehaviour
{
    public GameObject Fire;
    public GameObject enemyKiller;

    CarLift carLift;

    public bool thisCarIsThrown;

    public AudioSource explosion;

    /// <summary>
    /// Latches after the first thrown frame, so the collider enable and the delayed fire start only
    /// once per component.
    /// </summary>
    bool PlayOnce;

    void Start()
    {
        carLift = FindObjectOfType<CarLift>();
    }

    void Update()
    {
        if (thisCarIsThrown && !PlayOnce)
        {
            StartCoroutine(wait());
            enemyKiller.GetComponent<BoxCollider>().enabled = true;
            PlayOnce = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy") && thisCarIsThrown)
        {
            Debug.Log("1");
            other.GetComponent<HealthController>().HealthDeduct(100, string.Empty);
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
        Fire.SetActive(true);
        explosion.Play();
    }
}
