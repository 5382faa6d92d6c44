/*
 * Holds one entry of a bundle list: a version, a file name, a size, an MD5 text and a WWW handle.
 * Parse builds an entry from tab-split fields, and ToString writes the same four fields back in
 * that order. Setting either Version or VersionNum updates the other.
 */
using UnityEngine;

public class AssetBundleInfo 
{
	private string version;
	private string filename;
	private int size;
	private string md5;
	private WWW link;

	private int versionnum;

	public AssetBundleInfo()
	{
	}

	public string Version
	{
		get{return version;}
		set
		{
			version = value;
			// Removes the dots and reads the remaining digits as one number, so "1.2.3.4.5"
			// becomes 12345.
			this.versionnum = int.Parse(value.Replace(".", string.Empty));
		}
	}
	public int VersionNum
	{
		get
		{
			return versionnum;
		}
		set
		{
			this.versionnum = value;
			
			// Splits the number back into five dotted digits; 12345 gives 1, then 2345/1000=2,
			// 345/100=3, 45/10=4, 45%10=5, which is "1.2.3.4.5". The first part takes everything
			// above 9999.
			version = this.versionnum / 10000 + ".";
			long work = this.versionnum % 10000;
			version = version + work / 1000 + ".";
			work = this.versionnum % 1000;
			version = version + work / 100 + ".";
			work = this.versionnum % 100;
			version = version + work / 10 + ".";
			version += work % 10;
		}
	}
	public string Filename
	{
		get{return filename;}
		set{filename = value;}
	}
	public int Size
	{
		get{return size;}
		set{size = value;}
	}
	public string Md5
	{
		get{return md5;}
		set{md5 = value;}
	}
	public WWW Link
	{
		get{return link;}
		set{link = value;}
	}

	#region format
	public override string ToString()
	{
		return string.Format("{0}\t{1}\t{2}\t{3}",
		                     this.version,
		                     this.filename,
		                     this.size,
		                     this.md5);
	}
	
	public static AssetBundleInfo Parse(string[] subs)
	{
		// Short lines and lines starting with "//" return null, so callers can skip them as
		// comments or junk.
		if (subs.Length < 4 || subs[0].StartsWith("//"))
			return null;

		AssetBundleInfo ab = new AssetBundleInfo();
		ab.Version = subs[0];
		ab.Filename = subs[1];
		ab.Size = int.Parse(subs[2]);
		ab.Md5 = subs[3];
		return ab;
	}
	#endregion
}
