/*
 * On Player contact, activates ThiefObj, gives its ThiefEnemy this trigger's waypoint list and
 * sets Istrigger to start the chase. A null ThiefObj is skipped, and each re-entry repeats the
 * same assignments.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThiefTrigger : MonoBehaviour
{
    public GameObject ThiefObj;
    public List<Transform> wayPoints;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (ThiefObj != null)
            {
                ThiefObj.SetActive(true);
                ThiefObj.GetComponent<ThiefEnemy>().Istrigger = true;
                ThiefObj.GetComponent<ThiefEnemy>().wayPoints = wayPoints;
            }
        }
    }
}
