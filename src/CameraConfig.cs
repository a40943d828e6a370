/*
 * Plain data holder for a camera setup: a key, a type, a width and height, a position and three
 * size values.
 */
using UnityEngine;

public class CameraConfig
{
    public string key;
    public int type = 1;
    public float w = Screen.width;
    public float h = Screen.width;
    public Vector3 pos = new Vector3(0,0,0); 
    public float minCameraSize = 5;     //最小尺寸System.SP.worldCamera.size,
    public float midCameraSize = 5;     //中尺寸
    public float maxCameraSize = 5;     //max尺寸
}
