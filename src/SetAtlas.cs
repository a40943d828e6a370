/*
 * Assigns one atlas, looked up by atlasName in the UI asset map, to every listed sprite; a null
 * name or a missing entry leaves the sprites untouched.
 */
using UnityEngine;

/// <summary>
/// 给节点上的精灵设置已加载的图集
/// </summary>
public class SetAtlas : MonoBehaviour
{
    /// <summary>
    /// 图集名称（UI_2DManagerCs.uiMap的键）
    /// </summary>
    public string atlasName;
    public UISprite[] sprites;

    public void setAtlas()
    {
        CAsset asset;
        if (atlasName != null && UI_2DManagerCs.SP.uiMap.TryGetValue(atlasName, out asset))
        {
            UIAtlas atlas = asset.obj as UIAtlas;
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].atlas = atlas;
            }
        }
    }
}
