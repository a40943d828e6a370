/*
 * Opens the ArmyCs screen through the 2D UI manager on wake.
 */
using UnityEngine;

public class ArmyController : MonoBehaviour {
    void Awake()
    {
        UI_2DManagerCs.SP.ShowUIByName2(ArmyCs.NAME, true, 5, false, null);
    }
}
