using System.Threading;

namespace renrelio.vbecs.DAL.VistALink.Client
{
	/// <summary>
	/// A timer that calls its callback at a fixed period, one call at a time. Close blocks until a
	/// call in progress has ended, so nothing runs after Close returns.
	/// </summary>
	public class BlockingTimer
	{
		private readonly Timer _timer;
		private bool _closed;

		/// <summary>
		/// Starts the timer; the first call comes one period from now.
		/// </summary>
		public BlockingTimer(TimerCallback callback, int periodMilliseconds)
		{
			_timer = new Timer(delegate(object state)
			{
				if (Monitor.TryEnter(_timer))
				{
					try
					{
						if (!_closed)
							callback(state);
					}
					finally
					{
						Monitor.Exit(_timer);
					}
				}
			}, null, periodMilliseconds, periodMilliseconds);
		}

		/// <summary>
		/// Stops the timer, waiting for a call in progress to end.
		/// </summary>
		public void Close()
		{
			lock (_timer)
			{
				_closed = true;
				_timer.Dispose();
			}
		}
	}
}
