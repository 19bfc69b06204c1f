namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// The result of a call, typically a query or write, to a Google API.
    /// Objects implementing this interface need to provide access to a Status object, which the
    /// API uses to indicate whether the call was successful, and why not if it was unsuccessful.
    ///
    /// Typically the result object will also implement additional interfaces, to provide access to
    /// operation-specific return values.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Returns the status of the call.
        /// </summary>
        /// <returns>a Status indicating success or failure.</returns>
        Status getStatus();
    }
}
