/*
 * Exposes appsettings.json as a string provider through Microsoft.Extensions.Configuration. If
 * building the configuration fails, the error is registered, _config stays null and every lookup
 * returns null.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class ConfigurationFileProvider : IConfigurationFile, IConfigurationProvider
    {
        private const string appSettings = "appsettings.json";
        private readonly IConfigurationRoot _config;

        public ConfigurationFileProvider( IErrorRegistry errors )
        {
            try
            {
                // ReloadOnChange lets later Get calls see edited values without a restart.
                _config = new ConfigurationBuilder().Add( new JsonConfigurationSource() { Path = appSettings, ReloadOnChange = true } ).Build();
            }
            catch( Exception ex )
            {
                errors.Register( this, Imp.TextResources.Resources.FailedToReadConfigurationFile, ex, ErrorTypes.Setup | ErrorTypes.InternalError );
            }
        }

        /// <summary>
        /// Keys follow the configuration section syntax, so "A:B" reads the nested property B of A.
        /// An empty value counts as missing, so the next provider is tried.
        /// </summary>
        public string Get( string key )
        {
            if( !string.IsNullOrEmpty( _config?.GetSection( key ).Value ) )
            { 
                return _config?.GetSection( key ).Value;
            }
            
            return null;   
        }
    }
}
