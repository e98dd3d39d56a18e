namespace Ixdalin.Utilities
{
	/// <summary>
	/// Вспомогательные функции для работы машинного времени
	/// </summary>
	public static class EnvironmentEx
	{
		private static long tickCountOverrun;
		private static long lastTickCount;
		private static readonly object SyncRoot = new object();

		/// <summary>
		/// Текущий tick count. Полезен при измерении времени
		/// </summary>
		public static long TickCount
		{
			get
			{
				lock (SyncRoot)
				{
					// Masked to 0..int.MaxValue. A drop below the last read counts as one wrap, so
					// reads must come less than one cycle apart.
					long tickCount = global::System.Environment.TickCount & int.MaxValue;
					if (tickCount < lastTickCount)
					{
						tickCountOverrun++;
					}
					lastTickCount = tickCount;
					return (tickCountOverrun*int.MaxValue) + tickCount;
				}
			}
		}
	}
}
