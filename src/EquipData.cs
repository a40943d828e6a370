/*
 * Process-wide store: SP always returns the one instance, holding refreshHit, while the static
 * flags open and pay are shared.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipData {
    private static EquipData data = new EquipData();
    public static bool open = false;
    public static bool pay = false;

    public static EquipData SP
    {
        get
        {
            return data;
        }
    }

    public List<string> refreshHit = new List<string>();
}
