/*
 * A contract for a scene that holds an integer key and a list of UI names, some of them marked as
 * default.
 */
using System.Collections.Generic;

/// <summary>
/// 场景接口
/// </summary>
public interface ICScene
{
    void RegisterKey(int key);
    int GetKey();
    void RegisterUI(string name, bool isDef = false);
    List<string> getUINames();
    List<string> getDefUINames();
}
