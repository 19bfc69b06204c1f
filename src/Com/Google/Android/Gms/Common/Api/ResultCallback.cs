namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Callback for the result from a call.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Called when the results of a call are available.
        /// </summary>
        /// <param name="result">the result returned from the call.</param>
        void onResult(R result);
    }
}
