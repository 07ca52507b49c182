namespace At.Application.Core.AuthenticationService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AT_AuthorizationServiceSoapClient : System.ServiceModel.ClientBase<AT_AuthorizationServiceSoap>, AT_AuthorizationServiceSoap {
        
        public AT_AuthorizationServiceSoapClient() {
        }
        
        public AT_AuthorizationServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AT_AuthorizationServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AT_AuthorizationServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AT_AuthorizationServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginByUserNameResponse AT_AuthorizationServiceSoap.LoginByUserName(LoginByUserNameRequest request) {
            return base.Channel.LoginByUserName(request);
        }
        
        public LoginServiceResult LoginByUserName(SecuredWebServiceHeader SecuredWebServiceHeader, bool clearSessions, string cultureInfo)
        {
            LoginByUserNameRequest request = new LoginByUserNameRequest();
            request.SecuredWebServiceHeader = SecuredWebServiceHeader;
            request.clearSessions = clearSessions;
            request.cultureInfo = cultureInfo;
            LoginByUserNameResponse response = ((AT_AuthorizationServiceSoap)(this)).LoginByUserName(request);
            return response.LoginByUserNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginBySessionIdResponse AT_AuthorizationServiceSoap.LoginBySessionId(LoginBySessionIdRequest request) {
            return base.Channel.LoginBySessionId(request);
        }
        
        public LoginServiceResult LoginBySessionId(SoapSessionCredentials SoapSessionCredentials, System.Guid appidentifier)
        {
            LoginBySessionIdRequest request = new LoginBySessionIdRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.appidentifier = appidentifier;
            LoginBySessionIdResponse response = ((AT_AuthorizationServiceSoap)(this)).LoginBySessionId(request);
            return response.LoginBySessionIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IsSessionActiveResponse AT_AuthorizationServiceSoap.IsSessionActive(IsSessionActiveRequest request) {
            return base.Channel.IsSessionActive(request);
        }
        
        public SessionStatusServiceResult IsSessionActive(SoapSessionCredentials SoapSessionCredentials)
        {
            IsSessionActiveRequest request = new IsSessionActiveRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            IsSessionActiveResponse response = ((AT_AuthorizationServiceSoap)(this)).IsSessionActive(request);
            return response.IsSessionActiveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LogoutResponse AT_AuthorizationServiceSoap.Logout(LogoutRequest request) {
            return base.Channel.Logout(request);
        }
        
        public BoolServiceResult Logout(SoapSessionCredentials SoapSessionCredentials)
        {
            LogoutRequest request = new LogoutRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            LogoutResponse response = ((AT_AuthorizationServiceSoap)(this)).Logout(request);
            return response.LogoutResult;
        }
        
        public LicenseCheckServiceResult CheckIsLicenseUsed(System.Guid licenseKey) {
            return base.Channel.CheckIsLicenseUsed(licenseKey);
        }
        
        public WebServiceResult Register(RegisterModel registerModel, System.Guid licenseKey) {
            return base.Channel.Register(registerModel, licenseKey);
        }
    }
}
