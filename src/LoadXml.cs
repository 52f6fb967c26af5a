/*
 * Downloads a remote XML settings file and copies its values into PlayerPrefs, where other code
 * can read them by key. Awake creates the document and loads once, and the load runs again each
 * time the app is paused. Each load first adds OS and version query parameters to the URL. It then
 * skips the download if the last one was too recent. Otherwise it stores the text of the first
 * node of each settings/<name> path under a matching PlayerPrefs key.
 */
using UnityEngine;
using System.Xml;
using System;

public class LoadXml : MonoBehaviour
{
	string adEnable;
	string bannermode;
	string bigbannermode;
	string wallmode;
	int actadRate;
	 XmlDocument doc;
	 XmlNodeList nodeListtext;
	/// <summary>
	/// "None" is the value that turns loading off; it must be replaced with a real URL.
	/// </summary>
	public string XMLFilePath="None";
	/// <summary>
	/// Added to the current time as minutes, so -1 means at least one minute must pass between
	/// downloads.
	/// </summary>
	public int updateRag = -1;
    void Awake()
    {
        // LoadingXml loads into this instance, so it must exist before the first call.
        doc=new XmlDocument();
		LoadingXml();
    }

	void OnApplicationPause(bool pause) {
		if (pause){
			LoadingXml();
		}
	}

	void LoadingXml(){
		
		if (XMLFilePath=="None") {
			Debug.LogWarning("XMLFilePath Err!!!");
			return;
		}
		// XMLFilePath itself is changed, so these checks stop later calls from appending the
		// parameters again.
		if (!XMLFilePath.Contains("?os=")) {
			XMLFilePath+="?os="+Constans.OS;
		}
		if (!XMLFilePath.Contains("&version=")) {
			XMLFilePath+="&version="+Constans.バージョン;
		}

        Debug.Log("LoadXml:"+XMLFilePath);



        Debug.Log("LoadXml:"+"before_15min="+DateTime.Now.AddMinutes(-1).ToString());
        Debug.Log("LoadXml:"+"before_15min="+DateTime.Now.ToString());
        Debug.Log("LoadXml:"+"prefsdate="+DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00")));
        Debug.Log("compeaaaaaaaaaa="+DateTime.Compare(DateTime.Now.AddMinutes(updateRag),DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00"))));
		// The stored time falls back to the year 2000, so the first run always downloads. With a
		// stamp of 10:00 and the default of -1: at 10:00:30 the shifted time is 9:59:30, which is
		// earlier, so the load is skipped; at 10:01:30 it is 10:00:30, so it runs.
		if(DateTime.Compare(DateTime.Now.AddMinutes(updateRag),DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime","01/01/2000 00:00:00")))<0 )
        {
                Debug.Log(" LoadXml:"+"dont update");
                return;
        }
        	
        Debug.Log("LoadXml:"+"start update");
        // The stamp is saved before the download, so the interval counts from the attempt, not
        // from a finished load.
        PlayerPrefs.SetString("getSettingXmlTime",DateTime.Now.ToString());
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		// DOCTYPE declarations in the response are skipped rather than processed.
		readerSettings.DtdProcessing = DtdProcessing.Ignore;
		using (XmlReader reader = XmlReader.Create(XMLFilePath, readerSettings))
		{
			doc.Load(reader);
		}

	

		nodeListtext = doc.SelectNodes("settings/actadrate");
        Debug.Log("actadRate="+nodeListtext[0].InnerText);
        // The value is stored only if it parses as an integer; otherwise the earlier PlayerPrefs
        // value stays.
        if (int.TryParse(nodeListtext[0].InnerText,out actadRate))
        {
            PlayerPrefs.SetInt("actadRate",actadRate);
        }


        
        
		nodeListtext = doc.SelectNodes("settings/adenable");
        Debug.Log("adEnable="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText!=null)
        {
			PlayerPrefs.SetString("adEnable",nodeListtext[0].InnerText);
        }	

		nodeListtext = doc.SelectNodes("settings/bannermode");
		 Debug.Log("bannermode="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText!=null)
        {
			PlayerPrefs.SetString("BannerMode",nodeListtext[0].InnerText);
        }	

		nodeListtext = doc.SelectNodes("settings/bannerpos");
		Debug.Log("bannerpos="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText!=null)
        {
			PlayerPrefs.SetString("BannerPos",nodeListtext[0].InnerText);
        }	

		nodeListtext = doc.SelectNodes("settings/bigbannermode");
		 Debug.Log("bigbannermode="+nodeListtext[0].InnerText);
		if(nodeListtext[0].InnerText!=null)
        {
			PlayerPrefs.SetString("BigBannerMode",nodeListtext[0].InnerText);
        }	

		nodeListtext = doc.SelectNodes("settings/wallmode");
		 Debug.Log("wallmode="+nodeListtext[0].InnerText);

		if(nodeListtext[0].InnerText!=null)
        {
			PlayerPrefs.SetString("WallMode",nodeListtext[0].InnerText);
        }	

         nodeListtext = doc.SelectNodes("settings/actadpackage");
        Debug.Log("actadPackage="+nodeListtext[0].InnerText);
		
			// Unlike most of the other keys, this value is stored with no check.
			PlayerPrefs.SetString("actadPackage",nodeListtext[0].InnerText);

        nodeListtext = doc.SelectNodes("settings/closedelaytime");
        float tempClosedelaytime = 0.0f;
        if (float.TryParse(nodeListtext[0].InnerText,out tempClosedelaytime))
        {
            PlayerPrefs.SetFloat("close_delay_time",tempClosedelaytime);
        }
        // The 0.5 default shows only when no delay has ever been stored.
        Debug.Log("close_delay_time="+PlayerPrefs.GetFloat("close_delay_time",0.5f));

        nodeListtext = doc.SelectNodes("settings/reviewurl");
        PlayerPrefs.SetString("reviewurl", nodeListtext[0].InnerText);
        Debug.Log("reviewurl="+PlayerPrefs.GetString("reviewurl","reviewurl->Err"));

        nodeListtext = doc.SelectNodes("settings/reviewurl_ios");
        PlayerPrefs.SetString("reviewurl_ios", nodeListtext[0].InnerText);
        Debug.Log("reviewurl_ios="+PlayerPrefs.GetString("reviewurl_ios","reviewurl->Err"));

        nodeListtext = doc.SelectNodes("settings/iconadmode");
        Debug.Log("iconadmode="+nodeListtext[0].InnerText);
        if(nodeListtext[0].InnerText!=null)
        {
            PlayerPrefs.SetString("IconadMode",nodeListtext[0].InnerText);
        }   
    }
}
