/*
 * Runs a trigger whose effect is picked by indexType. When an object tagged Player enters, type 7
 * hides controlFreakUI, AnyObj[0] and this object and calls Yindao(1), while types 1 and 4 set the
 * peng flag that Update polls. Once the matching static end flag turns true, a set flag swaps
 * AnyObj[0] for AnyObj[1] and destroys this object.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public class Guide : MonoBehaviour
{
    public int indexType;

    public GameObject[] AnyObj;

    public GameObject controlFreakUI;
    
    private bool peng = false;
    // Use this for initialization
    void Start ()
    {
		
	}
	// Update is called once per frame
	void Update ()
	{
	    if (this.indexType == 1 && peng == true)
	    {
	        if (JuqQngNPC.JuqingEnd)
	        {
	            this.AnyObj[0].SetActive(false);
	            this.AnyObj[1].SetActive(true);
	            GameObject.Destroy(this.gameObject);
	        }
	    }

        if (this.indexType == 4 && peng == true)
	    {
	        if (Propwad.JumpEnd)
	        {
	            this.AnyObj[0].SetActive(false);
	            this.AnyObj[1].SetActive(true);
	            GameObject.Destroy(this.gameObject);
	        }
	    }
	}

	void OnTriggerEnter(Collider other)
	{
	    if (other.gameObject.tag == "Player")
	    {
	        if (this.indexType == 1)
	        {
                peng = true;
            }

            if (this.indexType == 4)
            {
                peng = true;
		    }
            else if (this.indexType == 7)
            {
                controlFreakUI.SetActive(false);
                this.AnyObj[0].SetActive(false);
                this.gameObject.SetActive(false);
                Hudscript.inst.Yindao(1);
            }

            // Objects with any other name are destroyed here, so Update's swap only runs for
            // objects named "19" or "18".
            if (this.gameObject.name != "19" && this.gameObject.name != "18")
            {
                Destroy(this.gameObject);
            }
	    }
	}
	}
