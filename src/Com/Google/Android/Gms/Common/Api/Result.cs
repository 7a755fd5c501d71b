namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// A simple interface implemented by all objects that encapsulate the result of an asynchronous
	/// method invocation.
	/// </summary>
	public interface Result {
		/// <summary>
		/// Returns the <seealso cref="Status"/> associated with this method's result.
		/// <para>
		/// Implementations should NOT return {@code null}.
		/// </para>
		/// </summary>
		/// <returns> a non-{@code null} <seealso cref="Status"/> object for this <seealso cref="Result"/>. </returns>
		Status getStatus();
	}

}
