/*
 * Downloads a version list from the HTTP server at startup, then fetches each asset bundle it
 * lists and mounts it into the data load manager, showing megabytes done on a label. Awake saves
 * the label's text as a two-placeholder format, and Start's coroutine later reports progress
 * through it. Start parses the list into a sorted map and unmounts existing bundles. It then polls
 * once per frame: finished downloads are mounted and dropped from the map, and new ones start
 * while fewer than eight are in flight. m_UpdateSucess becomes true only when the map is empty; a
 * download error throws and leaves it false.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class PatcherMainObject : MonoBehaviour
{
	public UILabel m_UpdateStateText;
	private string m_UpdateStateFormat;

	public bool m_UpdateSucess;
	public string m_ProtocolVersion;

	public GameObject m_GameTitleIcon;
    //-----------------------------------------------------------------
    /// <summary>
    /// スレッド
    /// </summary>
	public Thread m_LoadSettingThread;

	//=========================================================================
	void Awake()
	{
		// The label's designer text becomes the format for showDownloadProgress, so it must
		// contain {0} and {1}; filling them with empty strings hides the placeholders until
		// progress starts.
		m_UpdateStateFormat = m_UpdateStateText.text;
		m_UpdateStateText.text = string.Format(m_UpdateStateFormat, string.Empty, string.Empty);

        m_UpdateSucess = false;
	}	// Awake()

	//=========================================================================
	IEnumerator Start()
	{
		if ((GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST)
         || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP))
		{
			m_GameTitleIcon.GetComponent<UISprite>().SetIconEx("TitleLogoJp", "atlas10jp_ui", "OOMDATA/ALLINONE");
			m_GameTitleIcon.transform.localScale = new Vector3(865, 320, 0.5f);
		}

		// Seconds since 1970 by the local clock, fraction included, are appended as a query
		// string, so each run requests different URLs for the list and every bundle.
		DateTime time = DateTime.Now;
		TimeSpan ts = time.Subtract(new DateTime(1970, 1, 1));
		double second = ts.TotalSeconds;
		string nowTime = second.ToString();
		var version = new WWW(GData.HttpServerURL + "version.txt?t=" + nowTime);
		yield return version;
		if (version.error != null)
		{
			throw new Exception(version.error);
		}

		int totalDownloadSize = 0;
		var abInfos = new SortedList<string, AssetBundleInfo>();
		foreach (string line in version.text.Split(new char[] { '\r', '\n' }))
		{
			var entries = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
			AssetBundleInfo abInfo = null;
			// A line with a single field sets the protocol version; other lines go to
			// AssetBundleInfo.Parse, and SortedList.Add throws if two entries share a filename.
			if (entries.Length == 1)
			{
				m_ProtocolVersion = entries[0].ToLower();
			}
			else if (entries != null && (abInfo = AssetBundleInfo.Parse(entries)) != null)
			{
				abInfos.Add(abInfo.Filename, abInfo);
			}
			if (abInfo != null)
			{
				totalDownloadSize += abInfo.Size;
			}
		}

		m_UpdateStateText.gameObject.SetActive(true);
		showDownloadProgress(0, totalDownloadSize);
		int currentDownloadSize = 0;

		GData.dataLoadManager.UnmountAll();
		while (abInfos.Count > 0)
		{
			int downloadingSize = 0;
			int downloadingCount = 0;
			for (int i = 0; i < abInfos.Count; i++)
			{
				if (abInfos.Values[i].Link == null)
				{
					continue;
				}
				if (!abInfos.Values[i].Link.isDone)
				{
					// Estimates the bytes received so far, e.g. a 3,145,728-byte bundle at
					// progress 0.5 adds 1,572,864.
					downloadingSize += (int)(abInfos.Values[i].Link.progress * abInfos.Values[i].Size);
					downloadingCount++;
				}
				else
				{
					if (abInfos.Values[i].Link.error != null)
					{
						throw new Exception(abInfos.Values[i].Link.error);
					}
					GData.dataLoadManager.MountAdd(abInfos.Values[i].Filename, abInfos.Values[i].Link.assetBundle);
					currentDownloadSize += abInfos.Values[i].Size;
					// Removal shifts later entries down, so i is decremented to examine the entry
					// that now sits at this index.
					abInfos.RemoveAt(i--);
				}
			}
			// Starts downloads in filename order until eight are unfinished; the count carries
			// over from the pass above, which counted only unfinished downloads.
			for (int i = 0; i < abInfos.Count && downloadingCount < 8; i++)
			{
				if (abInfos.Values[i].Link != null)
				{
					continue;
				}
				abInfos.Values[i].Link =
					WWW.LoadFromCacheOrDownload(
							GData.HttpServerURL + abInfos.Values[i].Filename + "?t=" + nowTime,
							abInfos.Values[i].VersionNum);
				downloadingCount++;
			}
			showDownloadProgress(currentDownloadSize + downloadingSize, totalDownloadSize);
			yield return null;
		}

		m_UpdateSucess = true;
	}	// Start()

	//---------------------------------------------------------------
	void showDownloadProgress(int current, int total)
	{
		// Integer division truncates to whole megabytes: 1,572,864 bytes shows as 1.
		m_UpdateStateText.text =
			string.Format(m_UpdateStateFormat, current / 1024 / 1024, total / 1024 / 1024);
	}	// showDownloadProgress()
}	// PatcherMainObject
