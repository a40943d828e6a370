using UnityEngine;

/// <summary>
/// Feeds a scroll counter to the material's shader; scrolls left through a positive _X.
/// </summary>
public class LeftMoveCs : MonoBehaviour
{
	//movement speed, determined by experimentation and getting a feel for it
	
	public float scrollSpeed = 0.004f;
	
	//we need a couple of variables for internal use
	
	int queue = 0;

    float  offset = 0;
    int  count = 0;

	void Start () 
	{
        renderer.material.SetFloat ("_X", 0.1f);
	}
	
	void FixedUpdate () 
	{
        count++;
        
        renderer.material.SetFloat ("_X", 0.1f);
        
        // The counter goes up 0.01 per physics step and wraps after 3000, so _Counter covers about
        // 0 to 30.01 and then jumps back to 0.
        renderer.material.SetFloat ("_Counter", (float)count * 0.01f);
        
        renderer.material.renderQueue = queue;
        
        if (count > 3000)
        {
            count = 0;
        }
	}
}
