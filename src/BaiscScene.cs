/*
 * Records a scene's integer key and two lists of UI names, the full list and a default subset,
 * with no duplicates in either.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaiscScene : ICScene
{
    int key;
    List<string> uiList = new List<string>();
    List<string> uiDefList = new List<string>();
    public BaiscScene() 
	{
	}

    public void RegisterKey(int key)
    {
        this.key = key;
    }

    public int GetKey()
    {
        return key;
    }

    /// <summary>
    /// A default name also lands in uiList, so RegisterUI("a", true) followed by RegisterUI("a")
    /// leaves both lists holding a single a.
    /// </summary>
    public void RegisterUI(string name, bool isDef = false)
    {
        if (uiList.Contains(name) == false)
        {
            uiList.Add(name);
        }
        if (isDef == true&& uiDefList.Contains(name)==false)
        {
            uiDefList.Add(name);
        }
    }

    /// <summary>
    /// The getters return the scene's own lists, so edits by a caller change what the scene holds.
    /// </summary>
    public List<string> getUINames()
    {
        return uiList;
    }
    public List<string> getDefUINames()
    {
        return uiDefList;
    }
}
