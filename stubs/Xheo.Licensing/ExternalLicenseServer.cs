// Stand-in for Xheo.Licensing.ExternalLicenseServer, the client of the commercial licensing
// library's licence server. No server can be reached here: every registration is refused with a
// SOAP fault.
using System;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;

namespace Xheo.Licensing.ExternalLicenseServer
{
	public class LicenseCultureSoapHeader
	{
		public string CultureName { get; set; }
	}

	public class XheoLicensingServer
	{
		public IWebProxy Proxy { get; set; }
		public int Timeout { get; set; }
		public string Url { get; set; }
		public LicenseCultureSoapHeader LicenseCultureSoapHeaderValue { get; set; }

		public IAsyncResult BeginRegisterEx(string serialNumber, string assemblyName, string version, bool isTrial,
			string valuesXml, AsyncCallback callback, object asyncState)
		{
			RefusedResult result = new RefusedResult(asyncState);
			if (callback != null)
			{
				callback(result);
			}
			return result;
		}

		/// <summary>Returns the activation unlock key; here the server always refuses.</summary>
		public string EndRegisterEx(IAsyncResult asyncResult)
		{
			throw new SoapException("The licence server at " + Url + " refused the registration.",
				SoapException.ServerFaultCode);
		}

		private class RefusedResult : IAsyncResult
		{
			private readonly ManualResetEvent mDone = new ManualResetEvent(true);

			public RefusedResult(object state)
			{
				AsyncState = state;
			}

			public object AsyncState { get; private set; }
			public WaitHandle AsyncWaitHandle { get { return mDone; } }
			public bool CompletedSynchronously { get { return true; } }
			public bool IsCompleted { get { return true; } }
		}
	}
}
