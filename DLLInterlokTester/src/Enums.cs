/*
 * Declares the enumerations and one delegate type shared by the activation and account code,
 * giving each outcome a fixed integer value.
 */
using System;

namespace DLLInterlokTester
{
    public enum InvokedBy
    {
        /// <summary>
        /// LandeZaOpticsPro is pinned to 0, so PhotoshopPlugin is 1 and StandaloneApp is 2.
        /// </summary>
        LandeZaOpticsPro = 0,  PhotoshopPlugin,   StandaloneApp
    }

    public enum RequestedActionType
    {
        None = 0,
        Activation,
        LicenseTransfer
    }

    public delegate void SerialNumberEventHadler(Object sender, SerialNumberEventArgs e);
    public enum SerialCheckResult { Invalid = -1, Matching = 0, NotMatching = 1, Error = 2};

    #region Enum InteroperabilityReturn
    public enum DeauthReturnValue { Unknown = -1,   Initial = 0,    DoesNotExist,   NoMatch,    OK };
    public enum DemoExtensionReturnValue { Unknown = -1,   Initial = 0,    Accepted,  DeniedWrongVersion, AcceptedRecordCreated, AcceptedRecordUpdated, DeniedNoSlotLeft};
    /// <summary>
    /// Several members share a value (Starter and CDFirst are 1, Standard and Online 2, Elite and
    /// CDSecond 3), so such a status matches both names and ToString may print either.
    /// </summary>
    public enum ActivationNumberStatus 
    {
        CommunicationError = -100,
        Invalid = -1,
        Unknown = 0,
        #region Starter
            Starter = 1,
            CDFirst = 1,
        #endregion
        #region Standard
            Standard = 2,
            Online = 2,
            MaximumActivationsReached = 101,
            CanActivate = 102,
            FirtsActivation = 103,
        #endregion
        #region Elite
            Elite = 3,
            CDSecond = 3,
        #endregion
	    #region FilmPack
	        FilmPack = 200,
            OldFilmPack = 201, 
        #endregion
        
    };
    #endregion
    #region enum DbOperationStatusCode
    /// <summary>
    /// Success is 0 and the rest take 1 to 3, the same numbers as the web service's
    /// DBOperationStatusCode, with Unknown added at -1.
    /// </summary>
    public enum DBOperationStatusCode { Unknown = -1, Success = 0, InvalidActivationCode, DuplicateRecord, UpdateError };
    #endregion

    public enum AccountVerification { Error = -1, Success = 0, NoAccountFound = 1};
    
}
