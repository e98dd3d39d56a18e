/*
 * Builds WCF client channel factories whose endpoint settings come from a supplied Configuration
 * object instead of the application's own config file. Each constructor stores that configuration
 * (and, for the named overloads, an endpoint name) before calling InitializeEndpoint, and
 * CreateDescription then does the work. CreateDescription finds the client endpoint element for
 * the contract, fills in a missing binding through CreateBinding and GetBinding, and fills in a
 * missing address and identity through GetIdentity. The base class's own ApplyConfiguration step
 * is overridden to do nothing.
 */
using System;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Переписанный класс ConfigurableChannelFactory для возможности кастомизации конфигурационного файла
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class ConfigurableChannelFactory<T> : ChannelFactory<T>
	{

		/// <summary>
		/// Source of the system.serviceModel section; it is still null while the base constructor
		/// runs, and CreateDescription checks for that.
		/// </summary>
		readonly System.Configuration.Configuration configuration;
		/// <summary>
		/// Only the name-based constructor sets this; when it is null, the first client endpoint
		/// whose contract matches is used.
		/// </summary>
		readonly string endpointConfigurationName;
		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="configuration"></param>
		public ConfigurableChannelFactory(System.Configuration.Configuration configuration) : base(typeof(T))
		{
			this.configuration = configuration;
			// A null name and address make CreateDescription take the first configured endpoint
			// for the contract.
			InitializeEndpoint((string)null, null);
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="binding"></param>
		/// <param name="configuration"></param>
		public ConfigurableChannelFactory(Binding binding, System.Configuration.Configuration configuration) : this(binding, configuration, (EndpointAddress)null)
		{
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="serviceEndpoint"></param>
		/// <param name="configuration"></param>
		public ConfigurableChannelFactory(ServiceEndpoint serviceEndpoint, System.Configuration.Configuration configuration) : base(typeof(T))
		{
			this.configuration = configuration;
			InitializeEndpoint(serviceEndpoint);
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="endpointConfigurationName"></param>
		public ConfigurableChannelFactory(string endpointConfigurationName) : this(endpointConfigurationName, GartevoConfigurationManager.CurrentConfiguration)
		{
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="endpointConfigurationName"></param>
		/// <param name="configuration"></param>
		public ConfigurableChannelFactory(string endpointConfigurationName, System.Configuration.Configuration configuration) : this(endpointConfigurationName, configuration, null)
		{
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="binding"></param>
		/// <param name="configuration"></param>
		/// <param name="endpointAddress"></param>
		public ConfigurableChannelFactory(Binding binding, System.Configuration.Configuration configuration, EndpointAddress endpointAddress) : base(typeof(T))
		{
			this.configuration = configuration;
			InitializeEndpoint(binding, endpointAddress);
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="binding"></param>
		/// <param name="configuration"></param>
		/// <param name="remoteAddress"></param>
		public ConfigurableChannelFactory(Binding binding, System.Configuration.Configuration configuration, string remoteAddress) : this(binding, configuration, new EndpointAddress(remoteAddress))
		{
		}

		/// <summary>
		/// Определение пользовательской конфигурации .config файла
		/// </summary>
		/// <param name="endpointConfigurationName"></param>
		/// <param name="configuration"></param>
		/// <param name="endpointAddress"></param>
		public ConfigurableChannelFactory(string endpointConfigurationName, System.Configuration.Configuration configuration, EndpointAddress endpointAddress) : base(typeof(T))
		{
			this.configuration = configuration;
			// This must be assigned before InitializeEndpoint, because CreateDescription reads it
			// to choose among endpoints.
			this.endpointConfigurationName = endpointConfigurationName;
			InitializeEndpoint(endpointConfigurationName, endpointAddress);
		}

		/// <summary>
		/// Создание конфигурации из .config файла
		/// </summary>
		/// <returns></returns>
		protected override ServiceEndpoint CreateDescription()
		{
			// The base description supplies the contract; its binding and address may still be
			// null, and only null values are filled in below.
			ServiceEndpoint endpoint = base.CreateDescription();

			// Mono's ChannelFactory<T>(Type) constructor calls this before the constructors here have set the
			// configuration; they call InitializeEndpoint again afterwards.
			if (configuration == null)
			{
				return endpoint;
			}

			if (endpointConfigurationName != null)
			{
				endpoint.Name = endpointConfigurationName;
			}

			// Reads the section group from the supplied configuration, not from the running
			// application's config.
			ServiceModelSectionGroup sectionGroup = ServiceModelSectionGroup.GetSectionGroup(configuration);
			if (sectionGroup == null)
			{
				throw new InvalidOperationException("ServiceModel section group is not found. Unable to configure endpoint.");
			}

			ChannelEndpointElement foundChannel = null;
			// Elements match on the contract's ConfigurationName, plus the name when one is given.
			// For example, with endpoints "A" and "B" for the same contract, the name "B" picks
			// the second one, and no name picks "A".
			foreach (ChannelEndpointElement channel in sectionGroup.Client.Endpoints)
			{
				if (channel.Contract == endpoint.Contract.ConfigurationName)
				{
					if (endpointConfigurationName == null || endpointConfigurationName == channel.Name)
					{
						foundChannel = channel;
						break;
					}
				}
			}

			if (foundChannel != null)
			{
				// A binding already set in code takes precedence over the config.
				if (endpoint.Binding == null)
				{
					// This can stay null when bindingConfiguration names an entry that is not
					// found.
					endpoint.Binding = CreateBinding(foundChannel.Binding, foundChannel.BindingConfiguration, sectionGroup);
				}

				if (endpoint.Address == null)
				{
					// The address, identity and headers all come from the matched element.
					endpoint.Address = new EndpointAddress(
						foundChannel.Address, // URI
						GetIdentity(foundChannel.Identity), // Identity
						foundChannel.Headers.Headers); // Headers
				}

				// Behaviors already present on the endpoint suppress this error. Otherwise, a
				// config that names a behavior configuration is rejected.
				if (endpoint.Behaviors.Count == 0 && !string.IsNullOrEmpty(foundChannel.BehaviorConfiguration))
				{
					throw new InvalidOperationException("Configuration of Endpoint Behaivors is not supported from Config file. Please configure Behaviors from Code");
				}
				// This overwrites the name set earlier with the matched element's contract name.
				endpoint.Name = foundChannel.Contract;
			}
			return endpoint;
		}

		/// <summary>
		/// Looks up the binding collection by its section name, then the named configuration inside
		/// it, and applies that configuration to a new binding. An empty configuration name with no
		/// matching entry yields a default instance of the collection's binding type; any other
		/// miss returns null.
		/// </summary>
		static Binding CreateBinding(string bindingName, string bindingConfiguration, ServiceModelSectionGroup group)
		{
			BindingCollectionElement bindingElementCollection = group.Bindings[bindingName];
			if (bindingElementCollection.ConfiguredBindings.Count > 0)
			{
				foreach (IBindingConfigurationElement be in bindingElementCollection.ConfiguredBindings)
				{
					if (be != null && be.Name == bindingConfiguration)
					{
						Binding binding = GetBinding(be);
						// The result is replaced whenever its type differs from the collection's
						// BindingType, so ApplyConfiguration always gets the binding type that the
						// section expects.
						if (binding == null || binding.GetType() != bindingElementCollection.BindingType)
						{
							binding = (Binding)Activator.CreateInstance(bindingElementCollection.BindingType);
						}
						be.ApplyConfiguration(binding);

						return binding;
					}
				}
			}

			if (string.IsNullOrEmpty(bindingConfiguration))
			{
				return (Binding)Activator.CreateInstance(bindingElementCollection.BindingType);
			}

			return null;
		}

		/// <summary>
		/// Maps a configuration element type to a fresh default binding. Other element types return
		/// null, which makes CreateBinding fall back to Activator.
		/// </summary>
		static Binding GetBinding(IBindingConfigurationElement configurationElement)
		{
			if (configurationElement is CustomBindingElement)
			{
				return new CustomBinding();
			}

			if (configurationElement is BasicHttpBindingElement)
			{
				return new BasicHttpBinding();
			}

			if (configurationElement is NetMsmqBindingElement)
			{
				return new NetMsmqBinding();
			}

			if (configurationElement is NetNamedPipeBindingElement)
			{
				return new NetNamedPipeBinding();
			}

			if (configurationElement is NetTcpBindingElement)
			{
				return new NetTcpBinding();
			}

			if (configurationElement is WSDualHttpBindingElement)
			{
				return new WSDualHttpBinding();
			}

			if (configurationElement is WSHttpBindingElement)
			{
				return new WSHttpBinding();
			}

			if (configurationElement is WSFederationHttpBindingElement)
			{
				return new WSFederationHttpBinding();
			}
			return null;
		}

		/// <summary>
		/// Only properties set explicitly in config count (ValueOrigin not Default). They are
		/// checked in order: upn, spn, dns, rsa, certificate. The first one set wins, and if none
		/// is set the result is null.
		/// </summary>
		static EndpointIdentity GetIdentity(IdentityElement element)
		{
			EndpointIdentity identity = null;
			PropertyInformationCollection properties = element.ElementInformation.Properties;
			if (properties["userPrincipalName"].ValueOrigin != PropertyValueOrigin.Default)
			{
				return EndpointIdentity.CreateUpnIdentity(element.UserPrincipalName.Value);
			}

			if (properties["servicePrincipalName"].ValueOrigin != PropertyValueOrigin.Default)
			{
				return EndpointIdentity.CreateSpnIdentity(element.ServicePrincipalName.Value);
			}

			if (properties["dns"].ValueOrigin != PropertyValueOrigin.Default)
			{
				return EndpointIdentity.CreateDnsIdentity(element.Dns.Value);
			}

			if (properties["rsa"].ValueOrigin != PropertyValueOrigin.Default)
			{
				return EndpointIdentity.CreateRsaIdentity(element.Rsa.Value);
			}

			if (properties["certificate"].ValueOrigin != PropertyValueOrigin.Default)
			{
				X509Certificate2Collection supportingCertificates = new X509Certificate2Collection();
				// The certificate value is Base64-decoded and imported. The first certificate
				// becomes the primary one and the rest are passed as supporting certificates.
				supportingCertificates.Import(Convert.FromBase64String(element.Certificate.EncodedValue));
				if (supportingCertificates.Count == 0)
				{
					throw new InvalidOperationException("UnableToLoadCertificateIdentity");
				}
				X509Certificate2 primaryCertificate = supportingCertificates[0];
				supportingCertificates.RemoveAt(0);
				return EndpointIdentity.CreateX509CertificateIdentity(primaryCertificate, supportingCertificates);
			}

			return identity;
		}

		/// <summary>
		/// Метод вызывается при инициализации конфигурационного файла
		/// </summary>
		/// <param name="configurationName"></param>
		protected override void ApplyConfiguration(string configurationName)
		{
		}
	}
}
