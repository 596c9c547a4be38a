/*
 * Opens the store rating page, the publisher's page and the privacy page through
 * Application.OpenURL. Each method reads its public static field when it is called, so reassigning
 * a field redirects that method.
 */
using UnityEngine;

public static class GameUtilities
{
    // The store, publisher and privacy pages.
    public static string rateUsURL = "https://example.com/store/pizza-delivery";
    public static string moreAppsURL = "https://example.com/store/developer";
    public static string privacyURL = "https://example.com/privacy";

    public static void RateUsLink()
    {
        Application.OpenURL(rateUsURL);
    }

    public static void moreAppsLink()
    {
        Application.OpenURL(moreAppsURL);
    }

    public static void PrivacyURL()
    {
        Application.OpenURL(privacyURL);
    }
}
