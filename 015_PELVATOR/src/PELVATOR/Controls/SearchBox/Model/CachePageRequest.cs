/*
 * Represents one page load in progress. The constructor links a cancellation source to the
 * caller's token and starts the handler right away, passing this instance so the handler can read
 * PageNumber and the linked token. Awaiting GetTaskResponse stores the total count. Dispose
 * cancels only the linked source, not the outer token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PelvaTor.Controls.SearchBox.Model
{
	public class CachePageRequest : IDisposable
	{
		private readonly Task<int> _taskResponse;
		private readonly CancellationTokenSource _cts;
		private readonly CancellationToken _cancellationToken;

		public int RequestLevel { get; set; }
		public bool RequestThrottle { get; set; }
		public int PageNumber { get; }

		public int TotalItemsCount { get; private set; } = 0;

		public async Task<int> GetTaskResponse()
		{
			TotalItemsCount = await _taskResponse;
			return TotalItemsCount;
		}

		public CancellationToken CancellationToken => _cancellationToken;

		public CachePageRequest(int pageNumber, CancellationToken cancellationToken, Func<CachePageRequest, Task<int>> taskHandler)
		{
			PageNumber = pageNumber;
			_cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
			_cancellationToken = _cts.Token;
			_taskResponse = taskHandler.Invoke(this);
		}

		public void Dispose()
		{
			if (_cts != null && !_cts.IsCancellationRequested)
			{
				_cts.Cancel();
				_cts.Dispose();
			}
		}
	}
}
