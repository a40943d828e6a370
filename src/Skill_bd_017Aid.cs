/*
 * Moves this object to another slot with a fade: the first child sprite fades to alpha 0 over 0.5
 * s, the object jumps to a position from FightManager.SP.Pos, then fades back to alpha 1 over 0.5
 * s. The forward pair of coroutines goes next to the targetID slot, and the back pair returns to
 * the myID slot. Each sequence ends in ChangeOver, which runs and clears the callback, so
 * SetDelegate must be called before every start.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class Skill_bd_017Aid : MonoBehaviour {
    public delegate void AidDelegate();
    AidDelegate aidDelegate;
    public int myID;
    public int targetID;    

	public void SetDelegate(AidDelegate temp)
    {
        aidDelegate = temp;
    }

    public void StartHideColorA()
    {
        StartCoroutine(HideColorA());
    }

    IEnumerator HideColorA()
    {
        // Only the first SpriteRenderer among the children is faded.
        GameObject tempObj = transform.GetComponentsInChildren<SpriteRenderer>().FirstOrDefault().gameObject;
        Debug.Log("     " + myID + "     " + targetID);        
        iTween.ColorTo(tempObj, iTween.Hash("a", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));        
        
        yield return new WaitForSeconds(0.5f);        
        StartCoroutine(ShowColorA());
    }

    IEnumerator ShowColorA()
    {
        GameObject tempObj = transform.GetComponentsInChildren<SpriteRenderer>().FirstOrDefault().gameObject;

        // A positive targetID places it 1 unit right of that slot, and zero or below places it 1
        // unit left; for example, targetID 3 gives Pos[3] + (1, 0, 0).
        if (targetID > 0)
        {
            this.gameObject.transform.position = FightManager.SP.Pos[targetID] + new Vector3(1, 0, 0);            
        }
        else
        {
            this.gameObject.transform.position = FightManager.SP.Pos[targetID] + new Vector3(-1, 0, 0);
        }

        iTween.ColorTo(tempObj, iTween.Hash("a", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.5f);
        ChangeOver();
    }

    #region 回去的表演
    public void StartBackHideColorA()
    {
        StartCoroutine(BackHideColorA());
    }

    IEnumerator BackHideColorA()
    {
        GameObject tempObj = transform.GetComponentsInChildren<SpriteRenderer>().FirstOrDefault().gameObject;
        iTween.ColorTo(tempObj, iTween.Hash("a", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
        
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(BackShowColorA());
    }

    IEnumerator BackShowColorA()
    {
        GameObject tempObj = transform.GetComponentsInChildren<SpriteRenderer>().FirstOrDefault().gameObject;

        // Returns to its own slot with no side offset.
        this.gameObject.transform.position = FightManager.SP.Pos[myID];
        
        iTween.ColorTo(tempObj, iTween.Hash("a", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.5f);
        ChangeOver();
    }
    #endregion


    void ChangeOver()
    {
        // The callback is invoked directly with no null check.
        aidDelegate();
        aidDelegate = null;
    }
}
