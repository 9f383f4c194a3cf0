// Stand-in for Google Play services' API client (Android.Gms.Common.Apis): sign-in always succeeds as the one local player.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Gms.Common.Apis
{
	public interface IGoogleApiClientConnectionCallbacks
	{
		void OnConnected(Bundle connectionHint);
	}

	public interface IGoogleApiClientOnConnectionFailedListener
	{
	}

	public interface IGoogleApiClient
	{
		bool IsConnected { get; }
		void Connect();
		void Disconnect();
	}

	public class Api
	{
		public interface IApiOptionsHasOptions
		{
		}
	}

	public class Scope
	{
	}

	public class GoogleApiClientBuilder
	{
		readonly GoogleApiClient client = new GoogleApiClient();

		public GoogleApiClientBuilder(Context context, IGoogleApiClientConnectionCallbacks callbacks, IGoogleApiClientOnConnectionFailedListener failedListener)
		{
			AddConnectionCallbacks(callbacks);
		}

		public GoogleApiClientBuilder AddConnectionCallbacks(IGoogleApiClientConnectionCallbacks callbacks)
		{
			if(!client.callbacks.Contains(callbacks))
				client.callbacks.Add(callbacks);
			return this;
		}

		/// <summary>
		/// The listener is dropped, since a connection never fails here.
		/// </summary>
		public GoogleApiClientBuilder AddOnConnectionFailedListener(IGoogleApiClientOnConnectionFailedListener listener)
		{
			return this;
		}

		public GoogleApiClientBuilder AddApi(Api api, Api.IApiOptionsHasOptions options)
		{
			return this;
		}

		public GoogleApiClientBuilder AddScope(Scope scope)
		{
			return this;
		}

		public GoogleApiClientBuilder SetViewForPopups(View view)
		{
			return this;
		}

		public IGoogleApiClient Build()
		{
			return client;
		}
	}

	//! Connecting signs in the local player at once and calls back OnConnected (no connection hint: no invitation).
	class GoogleApiClient : IGoogleApiClient
	{
		internal readonly List<IGoogleApiClientConnectionCallbacks> callbacks = new List<IGoogleApiClientConnectionCallbacks>();

		public bool IsConnected { get; private set; }

		public void Connect()
		{
			if(IsConnected)
				return;
			// OnConnected is called before Connect returns; on Android, Connect returns first and
			// the callback comes later.
			IsConnected = true;
			foreach(var c in callbacks.ToArray())
				c.OnConnected(null);
		}

		public void Disconnect()
		{
			IsConnected = false;
		}
	}

	public interface IResult
	{
		Statuses Status { get; }
	}

	public class Statuses
	{
		public int StatusCode { get; }

		public Statuses(int statusCode)
		{
			StatusCode = statusCode;
		}
	}

	//! A call's answer, ready at once.
	public class PendingResult
	{
		readonly IResult result;

		public PendingResult(IResult result)
		{
			this.result = result;
		}

		public Task<T> AsAsync<T>() where T : class, IResult
		{
			return Task.FromResult((T)result);
		}
	}
}
