/*
 * Moves a given object linearly to a target x and y over ft seconds. With no oncompletetarget,
 * iTween sends StopMove to the moved object, which then destroys itself immediately.
 */
using UnityEngine;

public class CloudMoveCs : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    public void Move(GameObject gobj, Vector3 enVec, float ft)
    {
        iTween.MoveTo(gobj, iTween.Hash(
            "x", enVec.x,
            "y", enVec.y,
             "time", ft,
             "oncomplete", "StopMove",
             "easetype", iTween.EaseType.linear
             ));
    }

    void StopMove()
    {
        DestroyImmediate(gameObject);
    }
}
