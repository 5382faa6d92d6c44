using System;
using System.Security.Cryptography;
using System.IO;


namespace TELRELIN.Utils
{
	public class Digest
	{
		public Digest()
		{
		}

		/// <summary>
		/// 获取一个字节数组的 Md5 信息摘要, 返回的是一个 32 位的字符串。
		/// </summary>
		/// <param name="bytes">被获取摘要的字节数组.</param>
		public static string Md5( byte[] bytes )
		{
			MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
			byte[] hash = provider.ComputeHash( bytes );
			
			string hashStr = string.Empty;
			for(int i = 0; i < hash.Length; i++)
			{
				// Each byte becomes two lowercase hex digits, so 0x0A becomes "0a" and the 16-byte
				// MD5 becomes 32 characters.
				hashStr += Convert.ToString( hash[i], 16 ).PadLeft( 2, '0' );
			}
			
			hashStr = hashStr.PadLeft( 32, '0' );
			return hashStr;
		}
		
		/// <summary>
		/// 获取一个文件的 Md5 信息摘要, 返回的是一个 32 位的字符串。
		/// </summary>
		/// <param name="file">被获取摘要的文件流.</param>
		public static string Md5( FileStream file )
		{
			MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
			// Hashes from the stream's current position to its end.
			byte[] hash = provider.ComputeHash( file );
			
			string hashStr = string.Empty;
			for(int i = 0; i < hash.Length; i++)
			{
				hashStr += Convert.ToString( hash[i], 16 ).PadLeft( 2, '0' );
			}
			
			return hashStr;
		}
		
		/// <summary>
		/// 获取一个文件的 Md5 信息摘要, 返回的是一个 32 位的字符串。
		/// 如果指定的文件名不存在, 则返回空。
		/// </summary>
		/// <param name="path">被获取摘要的文件名称.</param>
		public static string Md5( string path)
		{
			// Returns null when the file does not exist. The using block closes the stream after
			// hashing.
			if(File.Exists(path)) {
				using (FileStream file = new FileStream(path, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite)){
					return Md5(file);
				}
			}
			return null;
		}
	}
}
