using System.Collections;
using UnityEngine;

/// <summary>
/// The lottery banner of the domestic end screen, with its text fetched from bannerUrl.
/// </summary>
public class LottoBanner : MonoBehaviour {

    public string bannerUrl;
    public SpriteText banner;
    string bannerText = string.Empty;

    public IEnumerator initFetcher()
    {
        WWW request = new WWW(bannerUrl);
        yield return request;
        if (request.error != null)
        {
            Debug.Log("no lottery banner: " + request.error);
        }
        else
        {
            bannerText = request.text.Trim();
        }
    }

    public bool shouldTryBanner()
    {
        return bannerText.Length > 0;
    }

    /// <summary>
    /// Puts the fetched text on the banner, and says whether there was one.
    /// </summary>
    public bool trySettingBanner()
    {
        if (!shouldTryBanner())
        {
            return false;
        }
        banner.Text = bannerText;
        return true;
    }
}
