using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace DLLInterlokTester.WebActivationServices
{
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "LandeZaWebServiceSoap", Namespace = "opticsPro/WebServices")]
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public class LandeZaWebService : SoapHttpClientProtocol
    {
        private AuthHeader authHeaderValueField;

        private SendOrPostCallback GetVersionOperationCompleted;
        private SendOrPostCallback CheckForUpdateOperationCompleted;
        private SendOrPostCallback GetFilmPackKeyFromActivationCodeOperationCompleted;
        private SendOrPostCallback GetActivationCodeFromFilmPackKeyOperationCompleted;
        private SendOrPostCallback GetCouldBeFilmPackKeyOperationCompleted;
        private SendOrPostCallback GetSupportTypeByActivationNumberOperationCompleted;
        private SendOrPostCallback GetSoftwareVariationByActivationNumberOperationCompleted;
        private SendOrPostCallback GetActivationStatusForActivationNumberOperationCompleted;
        private SendOrPostCallback KillDemoOperationCompleted;
        private SendOrPostCallback KillDemoWithTokenOperationCompleted;
        private SendOrPostCallback GetCrossBeanOperationCompleted;
        private SendOrPostCallback PerformInterlokActivationOperationCompleted;
        private SendOrPostCallback UpdateCustomerProfileOperationCompleted;
        private SendOrPostCallback CreateCustomerRecordOperationCompleted;
        private SendOrPostCallback UpdateCustomerRecordOperationCompleted;
        private SendOrPostCallback LogUnexepectedEventOperationCompleted;
        private SendOrPostCallback ReturnLicenseOperationCompleted;
        private SendOrPostCallback RequestDemoExtensionOperationCompleted;
        private SendOrPostCallback CustomerDBUpdateCustomerProfileDataOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public LandeZaWebService()
        {
            this.Url = global::DLLInterlokTester.Properties.Settings.Default.DLLInterlokTester_WebActivationServices_LandeZaWebService;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public AuthHeader AuthHeaderValue
        {
            get { return this.authHeaderValueField; }
            set { this.authHeaderValueField = value; }
        }

        public new string Url
        {
            get { return base.Url; }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                    && !this.useDefaultCredentialsSetExplicitly
                    && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get { return base.UseDefaultCredentials; }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event GetVersionCompletedEventHandler GetVersionCompleted;
        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;
        public event GetFilmPackKeyFromActivationCodeCompletedEventHandler GetFilmPackKeyFromActivationCodeCompleted;
        public event GetActivationCodeFromFilmPackKeyCompletedEventHandler GetActivationCodeFromFilmPackKeyCompleted;
        public event GetCouldBeFilmPackKeyCompletedEventHandler GetCouldBeFilmPackKeyCompleted;
        public event GetSupportTypeByActivationNumberCompletedEventHandler GetSupportTypeByActivationNumberCompleted;
        public event GetSoftwareVariationByActivationNumberCompletedEventHandler GetSoftwareVariationByActivationNumberCompleted;
        public event GetActivationStatusForActivationNumberCompletedEventHandler GetActivationStatusForActivationNumberCompleted;
        public event KillDemoCompletedEventHandler KillDemoCompleted;
        public event KillDemoWithTokenCompletedEventHandler KillDemoWithTokenCompleted;
        public event GetCrossBeanCompletedEventHandler GetCrossBeanCompleted;
        public event PerformInterlokActivationCompletedEventHandler PerformInterlokActivationCompleted;
        public event UpdateCustomerProfileCompletedEventHandler UpdateCustomerProfileCompleted;
        public event CreateCustomerRecordCompletedEventHandler CreateCustomerRecordCompleted;
        public event UpdateCustomerRecordCompletedEventHandler UpdateCustomerRecordCompleted;
        public event LogUnexepectedEventCompletedEventHandler LogUnexepectedEventCompleted;
        public event ReturnLicenseCompletedEventHandler ReturnLicenseCompleted;
        public event RequestDemoExtensionCompletedEventHandler RequestDemoExtensionCompleted;
        public event CustomerDBUpdateCustomerProfileDataCompletedEventHandler CustomerDBUpdateCustomerProfileDataCompleted;

        // GetVersion

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetVersion", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetVersion()
        {
            object[] results = this.Invoke("GetVersion", new object[0]);
            return (int)results[0];
        }

        public void GetVersionAsync()
        {
            this.GetVersionAsync(null);
        }

        public void GetVersionAsync(object userState)
        {
            if (this.GetVersionOperationCompleted == null)
            {
                this.GetVersionOperationCompleted = new SendOrPostCallback(this.OnGetVersionOperationCompleted);
            }
            this.InvokeAsync("GetVersion", new object[0], this.GetVersionOperationCompleted, userState);
        }

        private void OnGetVersionOperationCompleted(object arg)
        {
            if (this.GetVersionCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetVersionCompleted(this, new GetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // CheckForUpdate

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/CheckForUpdate", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CheckForUpdate(int product_id, int product_internalversion)
        {
            object[] results = this.Invoke("CheckForUpdate", new object[] { product_id, product_internalversion });
            return (string)results[0];
        }

        public void CheckForUpdateAsync(int product_id, int product_internalversion)
        {
            this.CheckForUpdateAsync(product_id, product_internalversion, null);
        }

        public void CheckForUpdateAsync(int product_id, int product_internalversion, object userState)
        {
            if (this.CheckForUpdateOperationCompleted == null)
            {
                this.CheckForUpdateOperationCompleted = new SendOrPostCallback(this.OnCheckForUpdateOperationCompleted);
            }
            this.InvokeAsync("CheckForUpdate", new object[] { product_id, product_internalversion }, this.CheckForUpdateOperationCompleted, userState);
        }

        private void OnCheckForUpdateOperationCompleted(object arg)
        {
            if (this.CheckForUpdateCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CheckForUpdateCompleted(this, new CheckForUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetFilmPackKeyFromActivationCode

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetFilmPackKeyFromActivationCode", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetFilmPackKeyFromActivationCode(string strActivationCode)
        {
            object[] results = this.Invoke("GetFilmPackKeyFromActivationCode", new object[] { strActivationCode });
            return (string)results[0];
        }

        public void GetFilmPackKeyFromActivationCodeAsync(string strActivationCode)
        {
            this.GetFilmPackKeyFromActivationCodeAsync(strActivationCode, null);
        }

        public void GetFilmPackKeyFromActivationCodeAsync(string strActivationCode, object userState)
        {
            if (this.GetFilmPackKeyFromActivationCodeOperationCompleted == null)
            {
                this.GetFilmPackKeyFromActivationCodeOperationCompleted = new SendOrPostCallback(this.OnGetFilmPackKeyFromActivationCodeOperationCompleted);
            }
            this.InvokeAsync("GetFilmPackKeyFromActivationCode", new object[] { strActivationCode }, this.GetFilmPackKeyFromActivationCodeOperationCompleted, userState);
        }

        private void OnGetFilmPackKeyFromActivationCodeOperationCompleted(object arg)
        {
            if (this.GetFilmPackKeyFromActivationCodeCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetFilmPackKeyFromActivationCodeCompleted(this, new GetFilmPackKeyFromActivationCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetActivationCodeFromFilmPackKey

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetActivationCodeFromFilmPackKey", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetActivationCodeFromFilmPackKey(string strFilmPackKey)
        {
            object[] results = this.Invoke("GetActivationCodeFromFilmPackKey", new object[] { strFilmPackKey });
            return (string)results[0];
        }

        public void GetActivationCodeFromFilmPackKeyAsync(string strFilmPackKey)
        {
            this.GetActivationCodeFromFilmPackKeyAsync(strFilmPackKey, null);
        }

        public void GetActivationCodeFromFilmPackKeyAsync(string strFilmPackKey, object userState)
        {
            if (this.GetActivationCodeFromFilmPackKeyOperationCompleted == null)
            {
                this.GetActivationCodeFromFilmPackKeyOperationCompleted = new SendOrPostCallback(this.OnGetActivationCodeFromFilmPackKeyOperationCompleted);
            }
            this.InvokeAsync("GetActivationCodeFromFilmPackKey", new object[] { strFilmPackKey }, this.GetActivationCodeFromFilmPackKeyOperationCompleted, userState);
        }

        private void OnGetActivationCodeFromFilmPackKeyOperationCompleted(object arg)
        {
            if (this.GetActivationCodeFromFilmPackKeyCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetActivationCodeFromFilmPackKeyCompleted(this, new GetActivationCodeFromFilmPackKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetCouldBeFilmPackKey

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetCouldBeFilmPackKey", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCouldBeFilmPackKey(string strActivationNumber)
        {
            object[] results = this.Invoke("GetCouldBeFilmPackKey", new object[] { strActivationNumber });
            return (string)results[0];
        }

        public void GetCouldBeFilmPackKeyAsync(string strActivationNumber)
        {
            this.GetCouldBeFilmPackKeyAsync(strActivationNumber, null);
        }

        public void GetCouldBeFilmPackKeyAsync(string strActivationNumber, object userState)
        {
            if (this.GetCouldBeFilmPackKeyOperationCompleted == null)
            {
                this.GetCouldBeFilmPackKeyOperationCompleted = new SendOrPostCallback(this.OnGetCouldBeFilmPackKeyOperationCompleted);
            }
            this.InvokeAsync("GetCouldBeFilmPackKey", new object[] { strActivationNumber }, this.GetCouldBeFilmPackKeyOperationCompleted, userState);
        }

        private void OnGetCouldBeFilmPackKeyOperationCompleted(object arg)
        {
            if (this.GetCouldBeFilmPackKeyCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetCouldBeFilmPackKeyCompleted(this, new GetCouldBeFilmPackKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetSupportTypeByActivationNumber

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetSupportTypeByActivationNumber", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetSupportTypeByActivationNumber(string strActivationNumber)
        {
            object[] results = this.Invoke("GetSupportTypeByActivationNumber", new object[] { strActivationNumber });
            return (int)results[0];
        }

        public void GetSupportTypeByActivationNumberAsync(string strActivationNumber)
        {
            this.GetSupportTypeByActivationNumberAsync(strActivationNumber, null);
        }

        public void GetSupportTypeByActivationNumberAsync(string strActivationNumber, object userState)
        {
            if (this.GetSupportTypeByActivationNumberOperationCompleted == null)
            {
                this.GetSupportTypeByActivationNumberOperationCompleted = new SendOrPostCallback(this.OnGetSupportTypeByActivationNumberOperationCompleted);
            }
            this.InvokeAsync("GetSupportTypeByActivationNumber", new object[] { strActivationNumber }, this.GetSupportTypeByActivationNumberOperationCompleted, userState);
        }

        private void OnGetSupportTypeByActivationNumberOperationCompleted(object arg)
        {
            if (this.GetSupportTypeByActivationNumberCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetSupportTypeByActivationNumberCompleted(this, new GetSupportTypeByActivationNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetSoftwareVariationByActivationNumber

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetSoftwareVariationByActivationNumber", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetSoftwareVariationByActivationNumber(string strActivationNumber)
        {
            object[] results = this.Invoke("GetSoftwareVariationByActivationNumber", new object[] { strActivationNumber });
            return (int)results[0];
        }

        public void GetSoftwareVariationByActivationNumberAsync(string strActivationNumber)
        {
            this.GetSoftwareVariationByActivationNumberAsync(strActivationNumber, null);
        }

        public void GetSoftwareVariationByActivationNumberAsync(string strActivationNumber, object userState)
        {
            if (this.GetSoftwareVariationByActivationNumberOperationCompleted == null)
            {
                this.GetSoftwareVariationByActivationNumberOperationCompleted = new SendOrPostCallback(this.OnGetSoftwareVariationByActivationNumberOperationCompleted);
            }
            this.InvokeAsync("GetSoftwareVariationByActivationNumber", new object[] { strActivationNumber }, this.GetSoftwareVariationByActivationNumberOperationCompleted, userState);
        }

        private void OnGetSoftwareVariationByActivationNumberOperationCompleted(object arg)
        {
            if (this.GetSoftwareVariationByActivationNumberCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetSoftwareVariationByActivationNumberCompleted(this, new GetSoftwareVariationByActivationNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetActivationStatusForActivationNumber

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetActivationStatusForActivationNumber", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetActivationStatusForActivationNumber(string strActivationNumber)
        {
            object[] results = this.Invoke("GetActivationStatusForActivationNumber", new object[] { strActivationNumber });
            return (int)results[0];
        }

        public void GetActivationStatusForActivationNumberAsync(string strActivationNumber)
        {
            this.GetActivationStatusForActivationNumberAsync(strActivationNumber, null);
        }

        public void GetActivationStatusForActivationNumberAsync(string strActivationNumber, object userState)
        {
            if (this.GetActivationStatusForActivationNumberOperationCompleted == null)
            {
                this.GetActivationStatusForActivationNumberOperationCompleted = new SendOrPostCallback(this.OnGetActivationStatusForActivationNumberOperationCompleted);
            }
            this.InvokeAsync("GetActivationStatusForActivationNumber", new object[] { strActivationNumber }, this.GetActivationStatusForActivationNumberOperationCompleted, userState);
        }

        private void OnGetActivationStatusForActivationNumberOperationCompleted(object arg)
        {
            if (this.GetActivationStatusForActivationNumberCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetActivationStatusForActivationNumberCompleted(this, new GetActivationStatusForActivationNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // KillDemo

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/KillDemo", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string KillDemo(string challengeCode, string productCode)
        {
            object[] results = this.Invoke("KillDemo", new object[] { challengeCode, productCode });
            return (string)results[0];
        }

        public void KillDemoAsync(string challengeCode, string productCode)
        {
            this.KillDemoAsync(challengeCode, productCode, null);
        }

        public void KillDemoAsync(string challengeCode, string productCode, object userState)
        {
            if (this.KillDemoOperationCompleted == null)
            {
                this.KillDemoOperationCompleted = new SendOrPostCallback(this.OnKillDemoOperationCompleted);
            }
            this.InvokeAsync("KillDemo", new object[] { challengeCode, productCode }, this.KillDemoOperationCompleted, userState);
        }

        private void OnKillDemoOperationCompleted(object arg)
        {
            if (this.KillDemoCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.KillDemoCompleted(this, new KillDemoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // KillDemoWithToken

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/KillDemoWithToken", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string KillDemoWithToken(string challengeCode, string productCode)
        {
            object[] results = this.Invoke("KillDemoWithToken", new object[] { challengeCode, productCode });
            return (string)results[0];
        }

        public void KillDemoWithTokenAsync(string challengeCode, string productCode)
        {
            this.KillDemoWithTokenAsync(challengeCode, productCode, null);
        }

        public void KillDemoWithTokenAsync(string challengeCode, string productCode, object userState)
        {
            if (this.KillDemoWithTokenOperationCompleted == null)
            {
                this.KillDemoWithTokenOperationCompleted = new SendOrPostCallback(this.OnKillDemoWithTokenOperationCompleted);
            }
            this.InvokeAsync("KillDemoWithToken", new object[] { challengeCode, productCode }, this.KillDemoWithTokenOperationCompleted, userState);
        }

        private void OnKillDemoWithTokenOperationCompleted(object arg)
        {
            if (this.KillDemoWithTokenCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.KillDemoWithTokenCompleted(this, new KillDemoWithTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // GetCrossBean

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/GetCrossBean", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCrossBean(string cmdLine)
        {
            object[] results = this.Invoke("GetCrossBean", new object[] { cmdLine });
            return (string)results[0];
        }

        public void GetCrossBeanAsync(string cmdLine)
        {
            this.GetCrossBeanAsync(cmdLine, null);
        }

        public void GetCrossBeanAsync(string cmdLine, object userState)
        {
            if (this.GetCrossBeanOperationCompleted == null)
            {
                this.GetCrossBeanOperationCompleted = new SendOrPostCallback(this.OnGetCrossBeanOperationCompleted);
            }
            this.InvokeAsync("GetCrossBean", new object[] { cmdLine }, this.GetCrossBeanOperationCompleted, userState);
        }

        private void OnGetCrossBeanOperationCompleted(object arg)
        {
            if (this.GetCrossBeanCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetCrossBeanCompleted(this, new GetCrossBeanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // PerformInterlokActivation

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/PerformInterlokActivation", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string PerformInterlokActivation(string strActivationNumber, string strMachineID, string strChallengeCode)
        {
            object[] results = this.Invoke("PerformInterlokActivation", new object[] { strActivationNumber, strMachineID, strChallengeCode });
            return (string)results[0];
        }

        public void PerformInterlokActivationAsync(string strActivationNumber, string strMachineID, string strChallengeCode)
        {
            this.PerformInterlokActivationAsync(strActivationNumber, strMachineID, strChallengeCode, null);
        }

        public void PerformInterlokActivationAsync(string strActivationNumber, string strMachineID, string strChallengeCode, object userState)
        {
            if (this.PerformInterlokActivationOperationCompleted == null)
            {
                this.PerformInterlokActivationOperationCompleted = new SendOrPostCallback(this.OnPerformInterlokActivationOperationCompleted);
            }
            this.InvokeAsync("PerformInterlokActivation", new object[] { strActivationNumber, strMachineID, strChallengeCode }, this.PerformInterlokActivationOperationCompleted, userState);
        }

        private void OnPerformInterlokActivationOperationCompleted(object arg)
        {
            if (this.PerformInterlokActivationCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.PerformInterlokActivationCompleted(this, new PerformInterlokActivationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // UpdateCustomerProfile

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/UpdateCustomerProfile", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateCustomerProfile(string strActivationNumber, int platform, int os, string landezaVersion, string moduleList)
        {
            object[] results = this.Invoke("UpdateCustomerProfile", new object[] { strActivationNumber, platform, os, landezaVersion, moduleList });
            return (int)results[0];
        }

        public void UpdateCustomerProfileAsync(string strActivationNumber, int platform, int os, string landezaVersion, string moduleList)
        {
            this.UpdateCustomerProfileAsync(strActivationNumber, platform, os, landezaVersion, moduleList, null);
        }

        public void UpdateCustomerProfileAsync(string strActivationNumber, int platform, int os, string landezaVersion, string moduleList, object userState)
        {
            if (this.UpdateCustomerProfileOperationCompleted == null)
            {
                this.UpdateCustomerProfileOperationCompleted = new SendOrPostCallback(this.OnUpdateCustomerProfileOperationCompleted);
            }
            this.InvokeAsync("UpdateCustomerProfile", new object[] { strActivationNumber, platform, os, landezaVersion, moduleList }, this.UpdateCustomerProfileOperationCompleted, userState);
        }

        private void OnUpdateCustomerProfileOperationCompleted(object arg)
        {
            if (this.UpdateCustomerProfileCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.UpdateCustomerProfileCompleted(this, new UpdateCustomerProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // CreateCustomerRecord

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/CreateCustomerRecord", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int CreateCustomerRecord(string[] fields, string strActivationNumber)
        {
            object[] results = this.Invoke("CreateCustomerRecord", new object[] { fields, strActivationNumber });
            return (int)results[0];
        }

        public void CreateCustomerRecordAsync(string[] fields, string strActivationNumber)
        {
            this.CreateCustomerRecordAsync(fields, strActivationNumber, null);
        }

        public void CreateCustomerRecordAsync(string[] fields, string strActivationNumber, object userState)
        {
            if (this.CreateCustomerRecordOperationCompleted == null)
            {
                this.CreateCustomerRecordOperationCompleted = new SendOrPostCallback(this.OnCreateCustomerRecordOperationCompleted);
            }
            this.InvokeAsync("CreateCustomerRecord", new object[] { fields, strActivationNumber }, this.CreateCustomerRecordOperationCompleted, userState);
        }

        private void OnCreateCustomerRecordOperationCompleted(object arg)
        {
            if (this.CreateCustomerRecordCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CreateCustomerRecordCompleted(this, new CreateCustomerRecordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // UpdateCustomerRecord

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/UpdateCustomerRecord", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int UpdateCustomerRecord(string strEmail, string strPassword, string strActivationNumber, string version, string prodType, int os)
        {
            object[] results = this.Invoke("UpdateCustomerRecord", new object[] { strEmail, strPassword, strActivationNumber, version, prodType, os });
            return (int)results[0];
        }

        public void UpdateCustomerRecordAsync(string strEmail, string strPassword, string strActivationNumber, string version, string prodType, int os)
        {
            this.UpdateCustomerRecordAsync(strEmail, strPassword, strActivationNumber, version, prodType, os, null);
        }

        public void UpdateCustomerRecordAsync(string strEmail, string strPassword, string strActivationNumber, string version, string prodType, int os, object userState)
        {
            if (this.UpdateCustomerRecordOperationCompleted == null)
            {
                this.UpdateCustomerRecordOperationCompleted = new SendOrPostCallback(this.OnUpdateCustomerRecordOperationCompleted);
            }
            this.InvokeAsync("UpdateCustomerRecord", new object[] { strEmail, strPassword, strActivationNumber, version, prodType, os }, this.UpdateCustomerRecordOperationCompleted, userState);
        }

        private void OnUpdateCustomerRecordOperationCompleted(object arg)
        {
            if (this.UpdateCustomerRecordCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.UpdateCustomerRecordCompleted(this, new UpdateCustomerRecordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // LogUnexepectedEvent

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/LogUnexepectedEvent", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void LogUnexepectedEvent(int severity, int errorCode, string errorDescription)
        {
            this.Invoke("LogUnexepectedEvent", new object[] { severity, errorCode, errorDescription });
        }

        public void LogUnexepectedEventAsync(int severity, int errorCode, string errorDescription)
        {
            this.LogUnexepectedEventAsync(severity, errorCode, errorDescription, null);
        }

        public void LogUnexepectedEventAsync(int severity, int errorCode, string errorDescription, object userState)
        {
            if (this.LogUnexepectedEventOperationCompleted == null)
            {
                this.LogUnexepectedEventOperationCompleted = new SendOrPostCallback(this.OnLogUnexepectedEventOperationCompleted);
            }
            this.InvokeAsync("LogUnexepectedEvent", new object[] { severity, errorCode, errorDescription }, this.LogUnexepectedEventOperationCompleted, userState);
        }

        private void OnLogUnexepectedEventOperationCompleted(object arg)
        {
            if (this.LogUnexepectedEventCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.LogUnexepectedEventCompleted(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ReturnLicense

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/ReturnLicense", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int ReturnLicense(string activationCode, string machineID)
        {
            object[] results = this.Invoke("ReturnLicense", new object[] { activationCode, machineID });
            return (int)results[0];
        }

        public void ReturnLicenseAsync(string activationCode, string machineID)
        {
            this.ReturnLicenseAsync(activationCode, machineID, null);
        }

        public void ReturnLicenseAsync(string activationCode, string machineID, object userState)
        {
            if (this.ReturnLicenseOperationCompleted == null)
            {
                this.ReturnLicenseOperationCompleted = new SendOrPostCallback(this.OnReturnLicenseOperationCompleted);
            }
            this.InvokeAsync("ReturnLicense", new object[] { activationCode, machineID }, this.ReturnLicenseOperationCompleted, userState);
        }

        private void OnReturnLicenseOperationCompleted(object arg)
        {
            if (this.ReturnLicenseCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.ReturnLicenseCompleted(this, new ReturnLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // RequestDemoExtension

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/RequestDemoExtension", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DemoExtension RequestDemoExtension(string challengeCode, string machineID, string productCode, string productVersion)
        {
            object[] results = this.Invoke("RequestDemoExtension", new object[] { challengeCode, machineID, productCode, productVersion });
            return (DemoExtension)results[0];
        }

        public void RequestDemoExtensionAsync(string challengeCode, string machineID, string productCode, string productVersion)
        {
            this.RequestDemoExtensionAsync(challengeCode, machineID, productCode, productVersion, null);
        }

        public void RequestDemoExtensionAsync(string challengeCode, string machineID, string productCode, string productVersion, object userState)
        {
            if (this.RequestDemoExtensionOperationCompleted == null)
            {
                this.RequestDemoExtensionOperationCompleted = new SendOrPostCallback(this.OnRequestDemoExtensionOperationCompleted);
            }
            this.InvokeAsync("RequestDemoExtension", new object[] { challengeCode, machineID, productCode, productVersion }, this.RequestDemoExtensionOperationCompleted, userState);
        }

        private void OnRequestDemoExtensionOperationCompleted(object arg)
        {
            if (this.RequestDemoExtensionCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.RequestDemoExtensionCompleted(this, new RequestDemoExtensionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // CustomerDBUpdateCustomerProfileData

        [SoapHeader("AuthHeaderValue")]
        [SoapDocumentMethod("opticsPro/WebServices/CustomerDBUpdateCustomerProfileData", RequestNamespace = "opticsPro/WebServices", ResponseNamespace = "opticsPro/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DBOperationStatusCode CustomerDBUpdateCustomerProfileData(string data)
        {
            object[] results = this.Invoke("CustomerDBUpdateCustomerProfileData", new object[] { data });
            return (DBOperationStatusCode)results[0];
        }

        public void CustomerDBUpdateCustomerProfileDataAsync(string data)
        {
            this.CustomerDBUpdateCustomerProfileDataAsync(data, null);
        }

        public void CustomerDBUpdateCustomerProfileDataAsync(string data, object userState)
        {
            if (this.CustomerDBUpdateCustomerProfileDataOperationCompleted == null)
            {
                this.CustomerDBUpdateCustomerProfileDataOperationCompleted = new SendOrPostCallback(this.OnCustomerDBUpdateCustomerProfileDataOperationCompleted);
            }
            this.InvokeAsync("CustomerDBUpdateCustomerProfileData", new object[] { data }, this.CustomerDBUpdateCustomerProfileDataOperationCompleted, userState);
        }

        private void OnCustomerDBUpdateCustomerProfileDataOperationCompleted(object arg)
        {
            if (this.CustomerDBUpdateCustomerProfileDataCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CustomerDBUpdateCustomerProfileDataCompleted(this, new CustomerDBUpdateCustomerProfileDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url == string.Empty)
            {
                return false;
            }
            Uri serviceUri = new Uri(url);
            if (serviceUri.Port >= 1024 && string.Compare(serviceUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
    }
}
