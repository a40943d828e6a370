/*
 * Each time it is enabled, waits one frame, then fits the attached UILabel's text to its height
 * with Wrap. If Wrap reports that the text does not fit, the last kept character is replaced with
 * "...".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UILabelAddCollipse : MonoBehaviour {

    void OnEnable()
    {
        StartCoroutine(SetText());
    }

    IEnumerator SetText()
    {
        yield return null;
        UILabel label = this.gameObject.GetComponent<UILabel>();
        string strContent = label.text;
        string strOut = string.Empty;

        bool bWarp = label.Wrap(strContent, out strOut, label.height);

        if (!bWarp)
        {
            strOut = strOut.Substring(0, strOut.Length - 1);
            strOut += "...";
        }
        label.text = strOut;
    }
}
