///<summary>
///ネットワークが取りうるステータス
///</summary>

using UnityEngine;

namespace TELRELIN.NetworkTasks
{
	/// <summary>
	/// Order follows a connection lifecycle; IDLE is the default zero value.
	/// </summary>
	public enum ConnectStatus
	{
		IDLE,			// 未処理
		Connecting,		// 接続中
		Connected,		// 接続完了
		FailedConnect,	// 接続失敗
		DisConnected,	// 切断
	}
}
