/*
 * Static integer settings shared across the game; FS_TYPE and GJS_TYPE both equal 2.
 */
using UnityEngine;

public class Constant {

	public static int ZH_TYPE = 1;
	public static int FS_TYPE = 2;
	public static int GJS_TYPE = 2;
	
	public static int NUM_AlS = 1000;

}
