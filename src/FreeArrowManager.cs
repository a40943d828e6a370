/*
 * Keeps one arrow GameObject per string id under the app's UI container: adding an arrow with an
 * existing id replaces the old one, and RemoveArrow destroys it. The singleton is created on the
 * first GetInstance call and keeps the GameAppCs given then; later arguments are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自由提示箭头：按 id 在 UI 容器下放置/移除指向某个按钮的箭头
/// </summary>
public class FreeArrowManager
{
    public enum Direction
    {
        LEFT
    }

    private static FreeArrowManager instance;

    private GameAppCs app;
    /// <summary>
    /// An entry may point at an object that was already destroyed elsewhere; RemoveArrow handles
    /// that by checking for null.
    /// </summary>
    private Dictionary<string, GameObject> arrows = new Dictionary<string, GameObject>();

    private FreeArrowManager(GameAppCs _app)
    {
        app = _app;
    }

    public static FreeArrowManager GetInstance(GameAppCs _app)
    {
        if (instance == null)
        {
            instance = new FreeArrowManager(_app);
        }
        return instance;
    }

    /// <summary>
    /// pos 为目标的世界坐标，offset 为箭头相对目标的本地偏移；同 id 的旧箭头先移除
    /// </summary>
    public void AddArrow(string id, Vector3 pos, Direction dir, Vector3 offset)
    {
        RemoveArrow(id);
        GameObject arrow = new GameObject("FreeArrow_" + id);
        arrow.layer = app.UIContainer.layer;
        arrow.transform.parent = app.UIContainer.transform;
        arrow.transform.localScale = Vector3.one;
        // The world position is set first, then the offset is added in the container's local
        // space.
        arrow.transform.position = pos;
        arrow.transform.localPosition += offset;
        // 箭头朝左
        if (dir == Direction.LEFT)
        {
            arrow.transform.eulerAngles = new Vector3(0f, 0f, 90f);
        }
        arrows.Add(id, arrow);
    }

    public void RemoveArrow(string id)
    {
        GameObject arrow;
        if (arrows.TryGetValue(id, out arrow))
        {
            arrows.Remove(id);
            if (arrow != null)
            {
                Object.Destroy(arrow);
            }
        }
    }
}
