using UnityEngine;

/// <summary>
/// Mirror of LeftMoveCs with a negative _X, so the same shader scrolls the other way.
/// </summary>
public class RightMoveCs : MonoBehaviour
{
	//movement speed, determined by experimentation and getting a feel for it
	
	public float scrollSpeed = -0.004f;
	
	//we need a couple of variables for internal use
	
	int queue = 0;

    float  offset = 0;
    int  count = 0;

	void Start () 
	{
       renderer.material.SetFloat ("_X", -0.1f);
    
	}
	
	void FixedUpdate () 
	{
        count++;
        
        renderer.material.SetFloat ("_X", -0.1f);
        
        // The count wraps after 3000, so _Counter goes back from about 30.01 to 0.
        renderer.material.SetFloat ("_Counter", (float)count * 0.01f);
        
        renderer.material.renderQueue = queue;
        
        if (count > 3000)
        {
            count = 0;
        }

		
	}
}
