/*
 * Shared constants: request status strings, SDK version strings, a load threshold, a network error
 * message and the keys used to look up ad network IDs.
 */
using UnityEngine;

public static class CAConstants
{
		
	public const string REQUEST_LOADED 		= 	"loaded";
	public const string REQUEST_FAILED 		= 	"failed";
	
	public	const	string      ConsoliAdsVersion	=	"3.3.7";
	public	const	string      sdkVersionID		=	"77";
	
	public const float LOAD_THRESHOLD = 5f;
	public static string networkErrorMsg = "Sorry! There was a Network Error";

    public const string ADAPP_KEY = "appKey";
    public const string ADAPP_ID = "appID";
    public const string ADUNIT_ID = "adUnitID";
}
