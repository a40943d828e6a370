/*
 * Shows a hand item: two config lookups give its icon, first the identify entry by handcode and
 * then the source entry by the parsed resource_code, and the quality letter picks a frame sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandIcon : MonoBehaviour {
	public UISprite Icon;
	public UISprite quality;

	private static Dictionary<string, int> vd;

	public void showIcon(HandVo vo)
	{
		// Both dictionary lookups throw if the key is absent, and int.Parse throws when
		// resource_code is not numeric.
		IdentifyConfig iconfig = CacheManager.identifyConfigMap [vo.handcode];
		SourceConfig sourceconfig = CacheManager.sourceConfigMap [int.Parse (iconfig.resource_code)];
		Icon.spriteName=sourceconfig.Icon;
		Icon.type = UIBasicSprite.Type.Simple;
		Icon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		Icon.MakePixelPerfect ();

		// s and ss share one sprite; any other string leaves the previous sprite in place.
		switch(vo.quality)
		{
		case "c":
			quality.spriteName="TJ_01_008";
			break;
		case "b":
			quality.spriteName="TJ_01_007";
			break;
		case "a":
			quality.spriteName="TJ_01_006";
			break;
		case "s":
			quality.spriteName="TJ_01_005";
			break;
		case "ss":
			quality.spriteName="TJ_01_005";
			break;
		}
	}
}
