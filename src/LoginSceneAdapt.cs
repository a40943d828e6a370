/*
 * Scales the login backdrop to the display's aspect ratio when enabled, and hands its texture back
 * to LoadManager when disabled. OnEnable divides the short side by the long side and builds 11
 * evenly spaced ratios from 0.5625 (9/16) to 0.75 (3/4). These are paired with scales from 0.0134
 * down to 0.0114, and the scale of the band the ratio falls in is applied uniformly.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录场景自适应
/// </summary>
public class LoginSceneAdapt : MonoBehaviour
{
    private float nowTextuieScale;

    private float minSceneScale = 0.5625f;
    private float minTextureScale = 0.0134f;

    private float maxSceneScale = 0.75f;
    private float maxTextureScale = 0.0114f;

    private List<float> listSceneScale = new List<float>();
    private List<float> listTextureScale = new List<float>();

	void OnEnable ()
    {
        
        int height = Screen.currentResolution.height;
        int width = Screen.currentResolution.width;

        // Whether the screen is portrait or landscape, the ratio stays at most 1; 1080 by 1920 and
        // 1920 by 1080 both give 0.5625.
        if (height > width)
        {
            nowTextuieScale = (float)width / (float)height;
        }
        else
        {
            nowTextuieScale = (float)height / (float)width;
        }

        float speedScale = (maxSceneScale - minSceneScale) / 10;
        float speedTexture = (maxTextureScale - minTextureScale) / 10;

        // The steps are 0.01875 in ratio and -0.0002 in scale. A 1280 by 800 screen gives 0.625,
        // which falls in band 3 (0.61875 to 0.6375), so the scale is 0.0128. Below 0.5625 the
        // first scale is used, and at 0.75 or above the last.
        for (int i = 0; i < 11; i++)
        {
            listSceneScale.Add(minSceneScale + speedScale * i);
            listTextureScale.Add(minTextureScale + speedTexture * i);
        }
        if (nowTextuieScale < listSceneScale[0])
        {
            this.gameObject.transform.localScale = new Vector3(listTextureScale[0], listTextureScale[0], 1);
        }
        for (int i = 0; i < listSceneScale.Count; i++)
        {
            if (i < listSceneScale.Count - 1)
            {
                if (nowTextuieScale >= listSceneScale[i] && nowTextuieScale < listSceneScale[i + 1])
                {
                    this.gameObject.transform.localScale = new Vector3(listTextureScale[i], listTextureScale[i], 1);
                }
            }
            else
            {
                if (nowTextuieScale >= listSceneScale[i])
                {
                    this.gameObject.transform.localScale = new Vector3(listTextureScale[listSceneScale.Count - 1], listTextureScale[listSceneScale.Count - 1], 1);
                }
            }
        }
	}
    void OnDisable()
    {
        LoadManager.SP.ReleaseUITexture(this.gameObject);
    }
}
