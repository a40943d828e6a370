/*
 * Switches a figure between two child views to match a walking phase (type) and a waypoint step
 * (index). setType shows exactly one of the two transforms for each combination it handles: either
 * front, with a fixed world rotation and a horizontal scale of 1 or -1, or back, with only its
 * scale set. The last pair applied is cached, so calling it every frame with the same pair changes
 * nothing. Pairs with no matching branch change neither view but are still cached.
 */
using UnityEngine;

public class Din : MonoBehaviour {
    /// <summary>
    /// 朝右
    /// </summary>
    public Transform front;
    /// <summary>
    /// 朝左
    /// </summary>
    public Transform back;
    /// <summary>
    /// Last applied type and index; -1 means nothing has been applied yet, so the first call with a
    /// non-negative type always passes the change check.
    /// </summary>
    private int r = -1;
    private int ty = -1;
    /// <summary>
    /// 实现脚步
    /// </summary>
    /// <param name="type">0,1,2,3和0,23,2,3相反,4,5和4,5相反,6,7和6,7相反</param>
    public void setType(int type, int index) {
        // The cache is updated before any branch runs, so an unhandled pair such as (1, 0) or (0,
        // -1) is remembered and leaves the previously shown pose on screen until a different pair
        // arrives.
        if (r != type || ty != index) {
            r = type;
            ty = index;
            // Within a type, the index values are mutually exclusive, so at most one branch runs;
            // the type blocks are likewise exclusive.
            if (type == 0) {
                if (index == 0) {
                    front.gameObject.SetActive(true);
                    // Front is posed with its world rotation, not its local one. For example,
                    // setType(0, 1) shows front turned 180 degrees about Y and tilted -18 degrees
                    // about Z, with back hidden.
                    front.rotation = Quaternion.Euler(new Vector3(0,180,0));
                    front.localScale = new Vector3(1 , 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 1) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 180, -18));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                // Showing back leaves its rotation untouched; only the active flag and horizontal
                // scale change here.
                if (index == 2 || index == 3) {
                    front.gameObject.SetActive(false);
                    back.gameObject.SetActive(true);
                    back.localScale = new Vector3(1, 1, 1);
                }
                if (index == 4) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    // A localScale x of -1 mirrors front horizontally, while the Y rotation is 0
                    // instead of 180.
                    front.localScale = new Vector3(-1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 5) {
                    front.gameObject.SetActive(false);
                    back.gameObject.SetActive(true);
                    back.localScale = new Vector3(1, 1, 1);
                }
                if (index == 6) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                    front.localScale = new Vector3(-1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 7) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 180, -18));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
            }
            // Type 1 handles indices 2 to 7 only; 0 and 1 fall through with no visual change.
            if (type == 1) {
                if (index == 7) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, -20));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 6) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 5) {
                    front.gameObject.SetActive(false);
                    back.gameObject.SetActive(true);
                    // Back is mirrored with x = -1 in this phase, where type 0 used x = 1.
                    back.localScale = new Vector3(-1, 1, 1);
                }
                // Indices 3 and 4 share the same unrotated, unmirrored front pose.
                if (index == 4 || index == 3) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 2) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    front.localScale = new Vector3(-1, 1, 1);
                    back.gameObject.SetActive(false);
                }
            }
            // Type 2 handles indices 2 to 5; any other index leaves the current pose.
            if (type == 2) {
                if (index == 2) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    front.localScale = new Vector3(-1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 3) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 180, -18));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 4) {
                    front.gameObject.SetActive(false);
                    back.gameObject.SetActive(true);
                    back.localScale = new Vector3(1, 1, 1);
                }
                if (index == 5) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
            }
            // Type 3 covers indices 0 to 5 and alternates between front tilted -15 degrees and
            // mirrored back, ending at index 0 with the same pose as setType(0, 0).
            if (type == 3) {
                if (index == 5) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 4) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, -15));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 3) {
                    front.gameObject.SetActive(false);
                    back.gameObject.SetActive(true);
                    back.localScale = new Vector3(-1, 1, 1);
                }
                if (index == 2) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 0, -15));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
                if (index == 1) {
                    front.gameObject.SetActive(false);
                    back.gameObject.SetActive(true);
                    back.localScale = new Vector3(-1, 1, 1);
                }
                if (index == 0) {
                    front.gameObject.SetActive(true);
                    front.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    front.localScale = new Vector3(1, 1, 1);
                    back.gameObject.SetActive(false);
                }
            }
        }
    }
    
}
