namespace nordaRex
{
	/// <summary>
	/// 读取序列号的 Timer
	/// </summary>
	public sealed class LicenseTimer : DMS.Common.BaseTimer
	{
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="interval"></param>
		public LicenseTimer(int interval) : base(interval) {}

		/// <summary>
		/// 读取序列号的方法
		/// </summary>
		protected override void OnTimer()
		{
	
			try
			{
				// The period is fixed at 18000 on every tick; any error from G is ignored.
				long n = 18000;
				G.SetLicenseTime(n);
			}
			catch{}
		}
	}
}
