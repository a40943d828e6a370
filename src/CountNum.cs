/*
 * Holds one static integer counter, world_time, shared across the program and starting at zero.
 */
using UnityEngine;

public  class CountNum {

	public static int world_time=0;

}
