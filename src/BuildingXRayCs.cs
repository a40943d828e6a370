/*
 * Pulses the object's alpha for as long as it exists: OnEnable starts Shine, which fades to 1 in
 * 0.4 seconds and calls Shine2 by name, which fades to 0.4 in 0.4 seconds and calls Shine again.
 */
using UnityEngine;

public class BuildingXRayCs : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        Shine();
    }
    void Shine()
    {
        iTween.FadeTo(gameObject, iTween.Hash(
                 "alpha", 1f,
                 "time", 0.4f,
                 "easetype", iTween.EaseType.linear,
                 "oncomplete", "Shine2",
                 "oncompletetarget", gameObject));
    }
    void Shine2()
    {
        iTween.FadeTo(gameObject, iTween.Hash(
                 "alpha", 0.4f,
                 "time", 0.4f,
                 "easetype", iTween.EaseType.linear,
                 "oncomplete", "Shine",
                 "oncompletetarget", gameObject));
    }
    // Update is called once per frame
    void Update()
    {

    }
}
