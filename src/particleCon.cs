/*
 * Deactivates its object 1.5 seconds after each enable, so an effect turned on with
 * SetActive(true) hides itself.
 */
using UnityEngine;
using System.Collections;

public class particleCon : MonoBehaviour {

    void OnEnable()
    {
       
        StartCoroutine(set());
    }
    void Update () {
        
	}

    IEnumerator set()
    {
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);
    }
}
