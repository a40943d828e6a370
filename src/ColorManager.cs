/*
 * Static Color32 values: green, blue, purple and gold, each with a second "_1" variant, all opaque
 * with alpha 255.
 */
using UnityEngine;

public class ColorManager
{
	public static Color32 COLOR_GREEN = new Color32(76, 193, 60, 255);

	public static Color32 COLOR_BLUE = new Color32(0, 210, 255, 255);

	public static Color32 COLOR_PURPLE = new Color32(208, 49, 255, 255);

	public static Color32 COLOR_GOLD = new Color32(140, 64, 0, 255);

	public static Color32 COLOR_GREEN_1 = new Color32(76, 232, 82, 255);

	public static Color32 COLOR_BLUE_1 = new Color32(0, 162, 255, 255);

	public static Color32 COLOR_PURPLE_1 = new Color32(192, 75, 255, 255);

	public static Color32 COLOR_GOLD_1 = new Color32(253, 150, 3, 255);
}
