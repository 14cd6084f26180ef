/*
 * Holds inspector values for the app's name, version, an HMAC-MD5 key string, format strings and
 * two service URLs.
 */
using UnityEngine;

public class AppSettings : MonoBehaviour {
	public static AppSettings manager;
	public string appName;
	public string appVersion;
	public string hmacMd5Key;
	public string commonParametersFormatString;
	public string moreGamesParametersFormatString;
	public string urlWorldChallenge;
	public string urlOtherGames;

	void Awake() {
	}
}
