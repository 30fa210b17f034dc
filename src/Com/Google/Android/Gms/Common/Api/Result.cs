namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Result carries a Status. ResultCallback receives the typed result when a pending call
	/// completes.
	/// </summary>
	public interface Result
	{
		global::Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
	
	public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result
	{
		void onResult(R arg_Result_1);
	}
}
