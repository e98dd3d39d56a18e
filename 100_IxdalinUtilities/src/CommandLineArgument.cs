using System;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// One instance of this class is used to wrap the parsing and string-to-value conversion of one
    /// <see cref="CommandLine"/> argument.
    /// </summary>
    /// <typeparam name="T">Type of the command line argument.</typeparam>
    public class CommandLineArgument<T>
    {
        #region Private members

        private readonly CommandLine cmdLine;
        private readonly string argumentName;
        private readonly Converter<string, T> converter;
        private readonly T defaultValue;

        #endregion Private members

        #region Public constructors

        /// <summary>
        /// Initialize a new instance of the <see cref="CommandLineArgument{T}"/> class.
        /// </summary>
        public CommandLineArgument(CommandLine cmdLine, string argumentName, Converter<string, T> converter,
                                   T defaultValue)
        {
            this.cmdLine = cmdLine;
            this.argumentName = argumentName;
            this.converter = converter;
            this.defaultValue = defaultValue;
        }

        #endregion Public constructors

        #region Public properties

        /// <summary>
        /// The current value that is assigned to the command line argument. In case of an exception (e.g because
        /// the value is missing), the default value will be returned. There is no object construction until
        /// this property is accessed.
        /// </summary>
        public T Value
        {
            // Re-reads and re-converts on every access. An absent key gives the default without
            // calling the converter. Any exception, from the lookup or the converter, also gives
            // the default.
            get
            {
                try
                {
                    string argumentValue = cmdLine[argumentName];
                    return argumentValue != null ? converter.Invoke(argumentValue) : defaultValue;
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
        }

        #endregion Public properties

        #region Implizit conversion

        /// <summary>
        /// Reads Value each time it is used. A null argument throws NullReferenceException.
        /// </summary>
        public static implicit operator T(CommandLineArgument<T> argument)
        {
            return argument.Value;
        }

        #endregion Implicit conversion
    }
}
