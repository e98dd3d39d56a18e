namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Keeps the user's option values (property defaults) in the user configuration, one key per
    /// property id.
    /// </summary>
    public class PropertyDefaultsStorage : IPropertyDefaultsStorage
    {
        private readonly IConfiguration _configuration;
        private readonly ILogger _logger;

        public PropertyDefaultsStorage(IConfiguration configuration, ILogger logger)
        {
            _configuration = configuration;
            _logger = logger;
        }

        public object Get(string propertyId, object defaultValue, Type propertyType)
        {
            return _configuration.Get<object>(propertyId, null, propertyType) ?? defaultValue;
        }

        public void Set(string propertyId, object value)
        {
            _logger.UserAction(new Lazy<string>(() => $"User options: {propertyId} -> {value}"));
            _configuration.Set(value, propertyId);
        }
    }
}
