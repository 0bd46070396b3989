using System;
using DLLInterlokTester.WebActivationServices;

namespace DLLInterlokTester
{
	/// <summary>
	/// The wizard's way to the activation web service. Each member calls one web method of
	/// LandeZaWebService and turns its answer into the value the wizard switches on. A call that
	/// fails (no connection, an HTTP error, a SOAP fault) gives the value its callers read as a
	/// failed exchange: CommunicationError, Unknown, Error or an empty code.
	/// </summary>
	public class WSClient
	{
		private LandeZaWebService service;

		private WSClient(LandeZaWebService service)
		{
			this.service = service;
		}

		/// <summary>
		/// A client over a new LandeZaWebService made by ActivationWizard.CreateWSClient, so each
		/// use reads the service address from the settings and sends the AuthHeader.
		/// </summary>
		public static WSClient Client
		{
			get { return new WSClient(ActivationWizard.CreateWSClient()); }
		}

		/// <summary>
		/// Online activation. Returns the server's response code; "" when the exchange fails.
		/// </summary>
		public string Authorize(string activationNumber, string machineID, string challengeCode)
		{
			try
			{
				return service.PerformInterlokActivation(activationNumber, machineID, challengeCode);
			}
			catch
			{
				return "";
			}
		}

		public ActivationNumberStatus GetSoftwareVariation(string activationNumber)
		{
			try
			{
				return (ActivationNumberStatus)service.GetSoftwareVariationByActivationNumber(activationNumber);
			}
			catch
			{
				return ActivationNumberStatus.CommunicationError;
			}
		}

		/// <summary>
		/// True only when the server answers "true" (any case); false when the exchange fails.
		/// </summary>
		public bool ActivationNumberIsOldFilmPack(string activationNumber)
		{
			try
			{
				return string.Compare(service.GetCouldBeFilmPackKey(activationNumber), "true", true) == 0;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The activation code of a FilmPack key; "" when the exchange fails.
		/// </summary>
		public string GetA1Code(string filmPackKey)
		{
			try
			{
				return service.GetActivationCodeFromFilmPackKey(filmPackKey);
			}
			catch
			{
				return "";
			}
		}

		public ActivationNumberStatus GetActivationStatus(string activationNumber)
		{
			try
			{
				return (ActivationNumberStatus)service.GetActivationStatusForActivationNumber(activationNumber);
			}
			catch
			{
				return ActivationNumberStatus.CommunicationError;
			}
		}

		public ActivationNumberStatus GetSupportType(string activationNumber)
		{
			try
			{
				return (ActivationNumberStatus)service.GetSupportTypeByActivationNumber(activationNumber);
			}
			catch
			{
				return ActivationNumberStatus.CommunicationError;
			}
		}

		/// <summary>
		/// The server's answer; when the exchange fails, an answer whose ResponseValue is
		/// DemoExtensionReturnValue.Unknown.
		/// </summary>
		public DemoExtension RequestDemoExtension(string challengeCode, string machineID, string productCode, string productVersion)
		{
			try
			{
				return service.RequestDemoExtension(challengeCode, machineID, productCode, productVersion);
			}
			catch
			{
				DemoExtension failed = new DemoExtension();
				failed.ResponseValue = (int)DemoExtensionReturnValue.Unknown;
				failed.ResponseCode = "";
				return failed;
			}
		}

		public AccountVerification UpdateCustomerRecordWithSerialNumber(string email, string password, string activationNumber, string version, string productType)
		{
			try
			{
				return (AccountVerification)service.UpdateCustomerRecord(email, password, activationNumber, version, productType, GetOSCode());
			}
			catch
			{
				return AccountVerification.Error;
			}
		}

		/// <summary>
		/// Returns the service's DBOperationStatusCode as an int; DBOperationStatusCode.Unknown (-1)
		/// when the exchange fails.
		/// </summary>
		public int CreateAccount(string[] fields, string activationNumber)
		{
			try
			{
				return service.CreateCustomerRecord(fields, activationNumber);
			}
			catch
			{
				return (int)DBOperationStatusCode.Unknown;
			}
		}

		public DeauthReturnValue Deauthorize(string activationNumber, string machineID)
		{
			try
			{
				return (DeauthReturnValue)service.ReturnLicense(activationNumber, machineID);
			}
			catch
			{
				return DeauthReturnValue.Unknown;
			}
		}

		/// <summary>
		/// The response code that ends the demo; "" when the exchange fails.
		/// </summary>
		public string KillDemo(string challengeCode, string productCode)
		{
			try
			{
				return service.KillDemo(challengeCode, productCode);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// The operating system as ActivationWizard.UpdateCustomerProfile codes it: 5.0 gives 1,
		/// 5.1 and 5.2 give 2, any 6.x gives 3, anything else 0.
		/// </summary>
		private static int GetOSCode()
		{
			int iOs = 0;
			Version osv = Environment.OSVersion.Version;
			switch (osv.Major)
			{
				case 5:
					switch (osv.Minor)
					{
						case 0: iOs = 1; break;
						case 1:
						case 2: iOs = 2; break;
					}
					break;
				case 6:
					iOs = 3; break;
			}
			return iOs;
		}
	}
}
