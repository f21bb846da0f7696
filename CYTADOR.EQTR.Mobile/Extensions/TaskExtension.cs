namespace CYTADOR.EQTR.Mobile.Extensions
{
    public static class TaskExtension
    {
        /// <summary>
        /// Runs the call at most retryCount times, waiting delay after each failure; the last
        /// failure reaches the caller.
        /// </summary>
        public static async Task Retry(Func<Task> action, int retryCount, TimeSpan delay) =>
            await Retry(async () => { await action(); return true; }, retryCount, delay);

        public static async Task<T> Retry<T>(Func<Task<T>> action, int retryCount, TimeSpan delay)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return await action();
                }
                catch when (attempt < retryCount)
                {
                    await Task.Delay(delay);
                }
            }
        }
    }
}
