/// <summary>
/// Ad settings of the web build: whether the current website shows ads, and whether the list of
/// websites without ads has arrived.
/// </summary>
public class WebBuildConfig {
	public static bool displayAdsOnCurrentWebsite = false;
	public static bool _netIgnoreWebsDataRecieved = false;
}
