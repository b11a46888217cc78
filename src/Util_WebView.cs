/*
 * Opens a URL in a newly created web view placed below a top strip of the screen.
 */
using UnityEngine;

public class Util_WebView : MonoBehaviour
{
    public WebViewObject web_view;

    public void Web_ViewOpen(string strUrl)
    {
        // Each call creates another WebViewObject and replaces the stored reference; messages from
        // the page are ignored.
        web_view = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        web_view.Init( msg => {
        });

        // Top margin is the saved screen height divided by 9.6, e.g. 1920 gives 200 pixels.
        web_view.SetMargins(0, (int)(Mng_Util.instance.save_screenH/9.6f), 0, 0);

        web_view.LoadURL(strUrl);
        web_view.SetVisibility(true);
    }
}
