namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Callback to be invoked when a <seealso cref="Result"/> is available. Should not be used directly.
	/// Will be implemented as part of api code generation.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// The result callback.
		/// </summary>
		/// <param name="result">The result.</param>
		void onResult(R result);
	}
}
