using System;
using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
  /// <summary>
  /// Defines interface for item pair - key(enum value) and value (string).
  /// </summary>
  public interface IKeyValueMapping
  {
    /// <summary>
    /// Untyped pair; KeyType and ValueType describe what Key and Value hold.
    /// </summary>
    object Key { get; }

    object Value { get; }

    Type KeyType { get; }

    Type ValueType { get; }
  }
}
