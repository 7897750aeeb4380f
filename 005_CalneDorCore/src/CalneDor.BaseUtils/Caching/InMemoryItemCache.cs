using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalneDor.BaseUtils.Caching
{
    /// <summary>
    /// Holds one item in memory, loading it on first use and again once it has expired.
    /// Safe for use from many threads.
    /// </summary>
    /// <typeparam name="T">The type of the item held.</typeparam>
    public class InMemoryItemCache<T> where T : class
    {
        private readonly Func<Task<T>> _asyncLoad;
        private readonly TimeSpan _lifetime;
        private readonly int _maximumHits;
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        private T _item;
        private DateTime _expiresAt;
        private int _hits;

        /// <param name="asyncLoad">Loads the item.</param>
        /// <param name="syncLoad">Loads the item synchronously.</param>
        /// <param name="expiry">How long a loaded item is held.</param>
        /// <param name="maximumHits">How many times a loaded item is handed out before it is loaded again.</param>
        /// <param name="expiryPercentage">The percentage of the expiry period for which an item is held.</param>
        public InMemoryItemCache(Func<Task<T>> asyncLoad, Func<T> syncLoad, TimeSpan expiry, int maximumHits = int.MaxValue, int expiryPercentage = 100)
        {
            _asyncLoad = asyncLoad;
            _lifetime = TimeSpan.FromTicks(expiry.Ticks / 100 * expiryPercentage);
            _maximumHits = maximumHits;
        }

        public async Task<T> GetItemAsync()
        {
            await _lock.WaitAsync();
            try
            {
                if (_item == null || DateTime.UtcNow >= _expiresAt || _hits >= _maximumHits)
                {
                    _item = await _asyncLoad();
                    _expiresAt = DateTime.UtcNow + _lifetime;
                    _hits = 0;
                }

                _hits++;
                return _item;
            }
            finally
            {
                _lock.Release();
            }
        }

        public void Invalidate()
        {
            _lock.Wait();
            try
            {
                _item = null;
            }
            finally
            {
                _lock.Release();
            }
        }
    }
}
