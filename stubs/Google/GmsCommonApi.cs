// Stand-in for the Google Play services Java API types (Com.Google.Android.Gms.Common.Api) that the
// game's plug-in interfaces name: declarations only, there is no Google Play services here.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>A connection to Google Play services.</summary>
    public class GoogleApiClient
    {
    }

    /// <summary>The result of a call that has not finished yet.</summary>
    public interface PendingResult<R>
    {
    }

    /// <summary>The outcome (success or error) of a call.</summary>
    public class Status
    {
    }
}
