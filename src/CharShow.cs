/*
 * Shows one of four children named "1" to "4". They are gathered once, with the last one left
 * visible, and IniShow can then pick another.
 */
using UnityEngine;

using System.Collections.Generic;
public class CharShow : MonoBehaviour {
	
	public  List<GameObject> objs;
	private  int p=0;
	public int index=5;

    
    
    void OnEnable()
    {
        GetComponent();
	}

	 void GetComponent()
	{
		
		// p keeps later enables from adding the children to the list again.
		if (p==0) {
			
			for (int i = 1; i < 5; i++) {
				objs.Add(transform.Find(""+i).gameObject);
			}
			
			CharsHide();
			
			p=1;
			
			
			index=5;
		}

	}
	
	void CharsHide()
	{
		for (int i = 0; i < objs.Count; i++) {
			if (i==objs.Count-1) {
				objs[i].SetActive(true);
			}else{
				objs[i].SetActive(false);	
			}
			
		}
	}

    
    

    public void IniShow(int i)
    {
        GetComponent();

        responseShow(i);
    }
    
    
   	void responseShow (int j)
	{
		
		// index can only fall, since it takes j: after IniShow(2), IniShow(3) is ignored. A j with
		// no matching child hides every child.
		if (j<=index) {
			
			for (int i = 0; i < objs.Count; i++) {
				
				if (j==i&&j<=index) {
					
					objs[i].SetActive(true);
					
					index=j;
				}
				else 
				{
					objs[i].SetActive(false);
				}
			}
		}
		
	}
	
  

  
  void Update ()
  {
  }
}
