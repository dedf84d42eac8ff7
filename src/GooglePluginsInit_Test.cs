/// <summary>
/// When the object starts, sets up the analytics, ad and social singletons, each passing false, and
/// logs the preloading screen after analytics is initialized.
/// </summary>
public class GooglePluginsInit_Test : UnityEngine.MonoBehaviour
{
    private void Start()
    {
        GoogleAnalyticsController.Instance.Initialize(false);
        GoogleAdMobController.Instance.Initialize(false);
        GoogleAnalyticsController.Instance.LogPreloadingScreen();
        SocialController.Instance.Initialize(false);
    }

    private void Update()
    {
    }
}
