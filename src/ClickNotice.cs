/*
 * Opens a link inside a clicked label when the link under the last touch position starts with an
 * http, https or market scheme.
 */
using UnityEngine;

public class ClickNotice : MonoBehaviour {
    public void OnClick()
    {
        UILabel label = GetComponent<UILabel>();
        string url = label.GetUrlAtPosition(UICamera.lastWorldPosition);
        if (!string.IsNullOrEmpty(url))
        {
            if (url.StartsWith("http:") || url.StartsWith("market:") || url.StartsWith("https:"))
            {
                Application.OpenURL(url);
            }
        }
    }
}
