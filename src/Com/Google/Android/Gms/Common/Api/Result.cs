/*
 * Result exposes a call's Status; ResultCallback receives a typed Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
	
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R result);
	}
}
