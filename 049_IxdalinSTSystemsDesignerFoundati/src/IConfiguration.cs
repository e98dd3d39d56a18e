using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
  /// <summary>
  /// Provides a default contract for main Configuation.
  /// </summary>
  public interface IConfiguration
  {
    /// <summary>
    /// Retrieves an object of T from the configuration
    /// The key will be taken from the configuration
    /// </summary>
    /// <typeparam name="T">A configuration item must be of type IConfigurtionItem</typeparam>
    /// <param name="key">user specified key</param>
    /// <returns>an object of a given type</returns>
    T Get<T>(string key = null) where T : new();

    /// <summary>
    /// This API is used for retrieving simple type i.e., int, double, bool etc.
    /// </summary>
    /// <typeparam name="T">Type to be retrieved</typeparam>
    /// <param name="key">get the value based on the key</param>
    /// <returns>returns a value associated with a type</returns>
    T GetValue<T>(string key = null);

    /// <summary>
    /// Get method retrieves a generic type based on the registration
    /// Note that the type T must be registered in the autofac
    /// </summary>
    /// <typeparam name="T">Retrieves the target type object</typeparam>
    /// <param name="key">Discriminator key to achieve multiple implementation</param>
    /// <param name="defaultValue">Takes Up default value</param>
    /// <param name="targetType">(Optional) Target type sets the target type to be converted if the type are different else null</param>
    /// <returns>returns a value associated with a type</returns>
    T Get<T>(string key, T defaultValue, Type targetType = null);

    /// <summary>
    /// Assigns a value to configuration
    /// </summary>
    /// <typeparam name="T">Type of the object to be set</typeparam>
    /// <param name="value">value to be set</param>
    /// <param name="key">a special key to locate and set the value</param>
    void Set<T>(T value, string key = null);

    /// <summary>
    /// Helps for all type Data Validation
    /// </summary>
    void ValidateData();
  }
}
