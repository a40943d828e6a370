/*
 * Plain data holder for three colour counts, each starting at zero.
 */
using UnityEngine;

public class DnaVO {
    public int greenCount;
    public int blueCount;
    public int purpleCount;

    public DnaVO()
    {
    }
}
