/*
 * Static holder that attaches a LogTargetUnityClient to the shared Logger.Instance once and
 * exposes it through Instance.
 */
using TELRELIN.Debug.Loggers;

namespace TELRELIN.Debug.Loggers
{
	public class UnityLogger
	{
		/// <summary>
		/// Unity上でのログ出力系。
		/// 通常のクラスでは参照できないのでこちらを利用してくだされ。。。
		/// </summary>
		private static readonly Logger logger = InitializeLogger();
		/// <summary>
		/// Runs from the static field initializer, so the target is attached before Instance first
		/// returns.
		/// </summary>
		private static Logger InitializeLogger()
		{
			Logger.Instance.Initialize(new LogTargetUnityClient());
			return Logger.Instance;
		}
		public static Logger Instance
		{
			get { return logger; }
		}
	}
}
