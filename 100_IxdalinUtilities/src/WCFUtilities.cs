/*
 * Configures WCF client endpoints, describes bindings as text, reads a caller's address from an
 * operation context and looks up certificates by common name. SetDefaultClientBehavior combines
 * the two endpoint setters. It sets the service-certificate validation and revocation modes on the
 * endpoint's ClientCredentials, and it raises the serializer's object-graph limit on every
 * contract operation. Either behavior is created if the endpoint lacks it. Because these setters
 * change behavior collections, they take effect only when they run before a channel is opened from
 * the endpoint. FindCertificate first searches a store by subject name, and FilterCertificates
 * then keeps only certificates with an exact CN match.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Instances carry no state; every member is static or constant.
    /// </summary>
    public class WcfUtilities
    {
        /// <summary>
        /// Limit applied by SetDefaultClientBehavior: at most one million objects in one serialized
        /// object graph.
        /// </summary>
        public const int DefaultMaxItemsInObjectGraph = 1000000;
        /// <summary>
        /// These two constants are the modes that SetDefaultClientBehavior passes to
        /// SetClientCredentialsBehavior.
        /// </summary>
        public const X509CertificateValidationMode NoneX509CertificateValidationMode = X509CertificateValidationMode.None;
        public const X509RevocationMode NoCheckX509RevocationMode = X509RevocationMode.NoCheck;

        /// <summary>
        /// Create DataContractSerializerOperationBehavior with custom MaxItemsInObjectGraph.
        /// </summary>
        /// <param name="endpoint">ServiceEndpoint to add behavior</param>
        /// <param name="maxItemsInObjectGraph">MaxItemsInObjectGraph for operation</param>
        public static void SetDataContractSerializerBehavior(ServiceEndpoint endpoint, int maxItemsInObjectGraph)
        {
            // Each operation the contract holds at call time is updated, and operations added
            // later are not.
            foreach (OperationDescription description in endpoint.Contract.Operations)
            {
                // An existing behavior is reused so that its other settings are kept; only
                // MaxItemsInObjectGraph is overwritten.
                DataContractSerializerOperationBehavior behavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (behavior == null)
                {
                    // Created with default settings when none exists, so the limit still applies
                    // to this operation.
                    behavior = new DataContractSerializerOperationBehavior(description);
                    description.Behaviors.Add(behavior);
                }

                behavior.MaxItemsInObjectGraph = maxItemsInObjectGraph;
            }
        }

        /// <summary>
        /// Create ClientCredentials with custom CertificateValidationMode and RevocationMode.
        /// Use this method only for TEST when developing new service who is using default
        /// self-signed certificate.
        /// </summary>
        /// <param name="endpoint">ServiceEndpoint to add behavior</param>
        /// <param name="certValidationMode">CertificateValidationMode for service certificate</param>
        /// <param name="revocationMode">RevocationMode for service certificate</param>
        public static void SetClientCredentialsBehavior(ServiceEndpoint endpoint, X509CertificateValidationMode certValidationMode, X509RevocationMode revocationMode)
        {
            // Reuses the endpoint's ClientCredentials, keeping any credentials already set on it,
            // and adds a new one only when none is present.
            ClientCredentials clientCredentials = endpoint.Behaviors.Find<ClientCredentials>();
            if (clientCredentials == null)
            {
                clientCredentials = new ClientCredentials();
                endpoint.Behaviors.Add(clientCredentials);
            }

            // These settings only change how this client checks the service's certificate.
            clientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = certValidationMode;
            clientCredentials.ServiceCertificate.Authentication.RevocationMode = revocationMode;
        }

        /// <summary>
        /// Create client behavior with default MaxItemsInObjectGraph and ClientCredentials
        /// with NoneX509CertificateValidationMode and NoCheckX509RevocationMode
        /// </summary>
        /// <param name="endpoint">ServiceEndpoint to add behavior</param>
        public static void SetDefaultClientBehavior(ServiceEndpoint endpoint)
        {
            // The two calls change different behavior collections (endpoint and operations), so
            // their order does not affect the result.
            SetClientCredentialsBehavior(endpoint, WcfUtilities.NoneX509CertificateValidationMode, WcfUtilities.NoCheckX509RevocationMode);
            SetDataContractSerializerBehavior(endpoint, WcfUtilities.DefaultMaxItemsInObjectGraph);
        }

        /// <summary>
        /// Creates a string containing configuration information about the given binding.
        /// </summary>
        /// <param name="binding">Binding to inspect</param>
        /// <returns>String containing configuration information.</returns>
        public static string CreateBindingConfigurationInfo(Binding binding)
        {
            StringBuilder info = new StringBuilder();

            // Each entry is appended with only a tab before it and no line breaks, so the result
            // is one line, e.g. Created ChannelFactory using "NetTcpBinding":\tNamespace: ...
            info.AppendFormat("Created ChannelFactory using \"{0}\":", binding.GetType().Name);
            info.AppendFormat("\tNamespace: {0}", binding.Namespace);
            info.AppendFormat("\tSendTimeout: {0}", binding.SendTimeout);
            info.AppendFormat("\tReceiveTimeout: {0}", binding.ReceiveTimeout);

            // The switch matches the runtime type's short name. A binding whose type name is not
            // listed, such as a CustomBinding, returns only the four common entries.
            switch (binding.GetType().Name)
            {
                // BasicHttpContextBinding derives from BasicHttpBinding, so the cast succeeds for
                // both names.
                case "BasicHttpBinding":
                case "BasicHttpContextBinding":
                {
                    BasicHttpBinding http = (BasicHttpBinding)binding;
                    info.AppendFormat("\tMessageEncoding: {0}", http.MessageEncoding);
                    info.AppendFormat("\tMaxBufferSize: {0}", http.MaxBufferSize);
                    info.AppendFormat("\tMaxBufferPoolSize: {0}", http.MaxBufferPoolSize);
                    info.AppendFormat("\tMaxReceivedMessageSize: {0}", http.MaxReceivedMessageSize);
                    info.AppendFormat("\tReaderQuotas.MaxArrayLength: {0}", http.ReaderQuotas.MaxArrayLength);
                    info.AppendFormat("\tTransferMode: {0}", http.TransferMode);
                    info.AppendFormat("\tSecurity.Mode: {0}", http.Security.Mode);
                    break;
                }

                // NetTcpContextBinding derives from NetTcpBinding, so one cast covers both names.
                case "NetTcpBinding":
                case "NetTcpContextBinding":
                {
                    NetTcpBinding tcp = (NetTcpBinding)binding;
                    info.AppendFormat("\tMaxConnections: {0}", tcp.MaxConnections);
                    info.AppendFormat("\tMaxBufferSize: {0}", tcp.MaxBufferSize);
                    info.AppendFormat("\tMaxBufferPoolSize: {0}", tcp.MaxBufferPoolSize);
                    info.AppendFormat("\tMaxReceivedMessageSize: {0}", tcp.MaxReceivedMessageSize);
                    info.AppendFormat("\tPortSharingEnabled: {0}", tcp.PortSharingEnabled);
                    info.AppendFormat("\tReaderQuotas.MaxArrayLength: {0}", tcp.ReaderQuotas.MaxArrayLength);
                    info.AppendFormat("\tTransferMode: {0}", tcp.TransferMode);
                    info.AppendFormat("\tSecurity.Mode: {0}", tcp.Security.Mode);
                    break;
                }

                case "NetNamedPipeBinding":
                {
                    NetNamedPipeBinding pipe = (NetNamedPipeBinding)binding;
                    info.AppendFormat("\tMaxConnections: {0}", pipe.MaxConnections);
                    info.AppendFormat("\tMaxBufferSize: {0}", pipe.MaxBufferSize);
                    info.AppendFormat("\tMaxBufferPoolSize: {0}", pipe.MaxBufferPoolSize);
                    info.AppendFormat("\tMaxReceivedMessageSize: {0}", pipe.MaxReceivedMessageSize);
                    info.AppendFormat("\tReaderQuotas.MaxArrayLength: {0}", pipe.ReaderQuotas.MaxArrayLength);
                    info.AppendFormat("\tTransferMode: {0}", pipe.TransferMode);
                    info.AppendFormat("\tSecurity.Mode: {0}", pipe.Security.Mode);
                    break;
                }

                // All of these types derive from WSHttpBindingBase, so only members defined there
                // are written. Security.Mode is omitted because that base type does not expose a
                // Security property.
                case "WSFederationHttpBinding":
                case "WSHttpBinding":
                case "WSHttpContextBinding":
                case "WSHttpBindingBase":
                case "WS2007HttpBinding":
                case "WS2007FederationHttpBinding":
                {
                    WSHttpBindingBase http = (WSHttpBindingBase)binding;
                    info.AppendFormat("\tMessageEncoding: {0}", http.MessageEncoding);
                    info.AppendFormat("\tMaxBufferPoolSize: {0}", http.MaxBufferPoolSize);
                    info.AppendFormat("\tMaxReceivedMessageSize: {0}", http.MaxReceivedMessageSize);
                    info.AppendFormat("\tReaderQuotas.MaxArrayLength: {0}", http.ReaderQuotas.MaxArrayLength);
                    break;
                }

                // WSDualHttpBinding does not derive from WSHttpBindingBase, so it needs its own
                // case and cast.
                case "WSDualHttpBinding":
                {
                    WSDualHttpBinding http = (WSDualHttpBinding)binding;
                    info.AppendFormat("\tMessageEncoding: {0}", http.MessageEncoding);
                    info.AppendFormat("\tMaxBufferPoolSize: {0}", http.MaxBufferPoolSize);
                    info.AppendFormat("\tMaxReceivedMessageSize: {0}", http.MaxReceivedMessageSize);
                    info.AppendFormat("\tReaderQuotas.MaxArrayLength: {0}", http.ReaderQuotas.MaxArrayLength);
                    info.AppendFormat("\tSecurity.Mode: {0}", http.Security.Mode);
                    break;
                }

                // The MSMQ bindings report delivery and retry settings instead of buffer sizes,
                // read through their shared base type.
                case "MsmqBindingBase":
                case "MsmqIntegrationBinding":
                case "NetMsmqBinding":
                {
                    MsmqBindingBase msmq = (MsmqBindingBase)binding;
                    info.AppendFormat("\tDurable: {0}", msmq.Durable);
                    info.AppendFormat("\tExactlyOnce: {0}", msmq.ExactlyOnce);
                    info.AppendFormat("\tMaxReceivedMessageSize: {0}", msmq.MaxReceivedMessageSize);
                    info.AppendFormat("\tMaxRetryCycles: {0}", msmq.MaxRetryCycles);
                    info.AppendFormat("\tReceiveRetryCount: {0}", msmq.ReceiveRetryCount);
                    info.AppendFormat("\tRetryCycleDelay: {0}", msmq.RetryCycleDelay);
                    info.AppendFormat("\tTimeToLive: {0}", msmq.TimeToLive);
                    info.AppendFormat("\tUseMsmqTracing: {0}", msmq.UseMsmqTracing);
                    break;
                }
            }

            return info.ToString();
        }

        /// <summary>
        /// Returns the ip address as a string.
        /// </summary>
        /// <param name="operationContext">The operationContext, e.g. from the caller instance context.</param>
        /// <returns>The IP address as a string, or an empty string if the IP could not be determined.</returns>
        /// <remarks>
        /// If the client is running on the same PC, make sure that the service
        /// configuration sets <code>Security.Mode = SecurityMode.None</code>,
        /// because otherwise <code>IncomingMessageProperties.Via</code> returns
        /// the local loop back address and without encryption that is fine.
        /// </remarks>
        public static string GetClientAddressAsString(OperationContext operationContext)
        {
            // Get the client's IP address and return it
            Uri endpointUri = operationContext.IncomingMessageProperties.Via;
            // For a loopback Via, the URI host is returned, e.g. localhost, instead of the remote
            // endpoint address.
            if (endpointUri.IsLoopback)
            {
                // Support for clients over the loopback device!
                return endpointUri.DnsSafeHost;
            }

            // The as-cast gives null when the entry is not a RemoteEndpointMessageProperty, and
            // that case falls through to the empty string.
            var property = operationContext.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            if (property != null)
            {
                // Address holds only the remote IP; the port is a separate property and is not
                // included.
                return property.Address;
            }

            return string.Empty;
        }

        public static X509Certificate2Collection FindCertificate(string commonName, StoreName storeName, StoreLocation storeLocation)
        {
            // The store is opened read-only and is closed once Find has returned.
            X509Store store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);

            // Find certificate based on subject name of the certificate
            X509Certificate2Collection foundCertificates = store.Certificates.Find(
                X509FindType.FindBySubjectName,
                commonName,
                false);

            store.Close();

            // FindBySubjectName matches any subject that contains the given text, and validOnly
            // false keeps expired or untrusted certificates, so the filter narrows the result to
            // exact common names.
            return FilterCertificates(foundCertificates, commonName);
        }

        private static X509Certificate2Collection FilterCertificates(X509Certificate2Collection foundCertificates, string commonName)
        {
            X509Certificate2Collection filteredCertificates = new X509Certificate2Collection();

            foreach (X509Certificate2 currentCertificate in foundCertificates)
            {
                // UseSemicolons separates the RDNs with ';', e.g. CN=svc01; O=Org. Splitting
                // yields parts whose surrounding spaces are trimmed below.
                string subject = currentCertificate.SubjectName.Decode(X500DistinguishedNameFlags.UseSemicolons);
                if (subject != null)
                {
                    string[] subjectParts = subject.Split(';');
                    foreach (string subjectPart in subjectParts)
                    {
                        // Every CN= occurrence is removed, and the comparison is ordinal and
                        // case-sensitive. For commonName svc01, the part " CN=svc01" matches after
                        // trimming, while " O=Org" stays O=Org and does not.
                        if (!string.IsNullOrEmpty(subjectPart) && string.Equals(commonName, subjectPart.Replace("CN=", string.Empty).Trim()))
                        {
                            // A subject with several matching parts adds the same certificate once
                            // per match, so the result can hold duplicates.
                            filteredCertificates.Add(currentCertificate);
                        }
                    }
                }
            }
            return filteredCertificates;
        }
    }
}
