using System;


namespace Ixdalin.Utilities
{
    /// <summary>
    /// Wraps the CommandLine parsing and string-to-value conversion.
    /// </summary>
    public class CommandLine
    {
        #region Private members

        private readonly CmdLineArguments cmdParser;

        /// <summary>
        /// bool.Parse accepts only "true" or "false" in any case, ignoring surrounding white space.
        /// Anything else throws, and the caller gets the default.
        /// </summary>
        private static readonly Converter<string, bool> BoolConverter = bool.Parse;

        /// <summary>
        /// int.Parse uses the current culture and throws on non-numeric text or on values outside
        /// Int32 range, such as "3000000000". The caller then gets the default.
        /// </summary>
        private static readonly Converter<string, int> IntConverter = int.Parse;

        /// <summary>
        /// Throws on an empty value, so "-key=" or "-key=''" falls back to the default instead of
        /// returning an empty string.
        /// </summary>
        private static readonly Converter<string, string> StringConverter =
         x =>
         {
             if (string.IsNullOrEmpty(x))
             {
                 throw new Exception();
             }

             return x;
         };

        #endregion Private members

        #region Construction
        /// <summary>
        /// Environment.GetCommandLineArgs puts the program path first. With ':' as a separator, a
        /// path like "C:\app.exe" splits and is taken as the key "\app.exe".
        /// </summary>
        private CommandLine() : this(Environment.GetCommandLineArgs())
        {
        }

        /// <summary>
        /// Built on first use of the static members. It parses the process command line once and
        /// serves every static Get call.
        /// </summary>
        private static readonly CommandLine Instance = new CommandLine();


        /// <summary>
        /// Uses the parser that treats ':' as a separator, so drive-letter paths given as bare
        /// values are split.
        /// </summary>
        public CommandLine(string[] args)
        {
            cmdParser = new CmdLineArguments(args);
        }
        
        #endregion Construction

        #region Public methods

        /// <summary>
        /// Argument of type boolean.
        /// </summary>
        /// <param name="argumentName">Name of command line argument.</param>
        /// <param name="defaultValue">Value used in case of exception (e.g. if there is no argument
        /// <paramref name="argumentName"/>).</param>
        /// <remarks>Converts string (<see cref="string.Empty"/>) to value with type <see cref="bool"/>.</remarks>
        /// <returns>A <see cref="CommandLineArgument{T}"/> object, holding a <see cref="bool"/> value.</returns>
        public CommandLineArgument<bool> ArgumentAsBool(string argumentName, bool defaultValue)
        {
            // Flags given without a value are stored as "true", so "-verbose" reads as true.
            return ArgumentAs(argumentName, BoolConverter, defaultValue);
        }

        /// <summary>
        /// Argument of type string.
        /// </summary>
        /// <param name="argumentName">Name of command line argument.</param>
        /// <param name="defaultValue">Value used in case of exception (e.g. if there is no argument
        /// <paramref name="argumentName"/>).</param>
        /// <remarks>Converts string (<see cref="string.Empty"/>) to value with type <see cref="string"/>.</remarks>
        /// <returns>A <see cref="CommandLineArgument{T}"/> object, holding a <see cref="string"/> value.</returns>
        public CommandLineArgument<string> ArgumentAsString(string argumentName, string defaultValue)
        {
            return ArgumentAs(argumentName, StringConverter, defaultValue);
        }

        /// <summary>
        /// Argument of type integer.
        /// </summary>
        /// <param name="argumentName">Name of command line argument.</param>
        /// <param name="defaultValue">Value used in case of exception (e.g. if there is no argument
        /// <paramref name="argumentName"/>).</param>
        /// <remarks>Converts string (<see cref="string.Empty"/>) to value with type <see cref="int"/>.</remarks>
        /// <returns>A <see cref="CommandLineArgument{T}"/> object, holding a <see cref="int"/> value.</returns>
        public CommandLineArgument<int> ArgumentAsInt(string argumentName, int defaultValue)
        {
            return ArgumentAs(argumentName, IntConverter, defaultValue);
        }

        /// <summary>
        /// Argument of type T.
        /// </summary>
        /// <typeparam name="T">Type of the command line argument.</typeparam>
        /// <param name="argumentName">Name of command line argument.</param>
        /// <param name="converter">Converts string (<see cref="string.Empty"/>) to value with type T.</param>
        /// <param name="defaultValue">Value used in case of exception (e.g. if there is no argument
        /// <paramref name="argumentName"/>).</param>
        /// <returns>A <see cref="CommandLineArgument{T}"/> object, holding a value of type T.</returns>
        public CommandLineArgument<T> ArgumentAs<T>(string argumentName, Converter<string, T> converter,
                                                    T defaultValue)
        {
            // Nothing is looked up here. The value is read and converted each time
            // CommandLineArgument.Value is used.
            return new CommandLineArgument<T>(this, argumentName, converter, defaultValue);
        }

        /// <summary>
        /// Gets the argument, which should be converted, as string.
        /// </summary>
        /// <param name="argumentName">The argument name.</param>
        /// <returns>Returns the argument just as string without converting.</returns>
        public static CommandLineArgument<string> GetArgumentAsString(string argumentName, string defaultValue)
        {
            return Instance.ArgumentAsString(argumentName, defaultValue);
        }

        public static CommandLineArgument<string> GetArgumentAsString(string argumentName)
        {
            // A missing or empty argument gives string.Empty.
            return Instance.ArgumentAsString(argumentName, string.Empty);
        }

        /// <summary>
        /// Gets the argument, which should be converted, as boolean.
        /// </summary>
        /// <param name="argumentName">The argument name.</param>
        /// <param name="defaultValue">Value used in case of exception (e.g. if there is no argument).</param>
        /// <returns>Returns the argument as bool, if it is possible.</returns>
        public static CommandLineArgument<bool> GetArgumentAsBool(string argumentName, bool defaultValue)
        {
            return Instance.ArgumentAsBool(argumentName, defaultValue);
        }

        /// <summary>
        /// Gets the argument, which should be converted, as int.
        /// </summary>
        /// <param name="argumentName">The argument name.</param>
        /// <param name="defaultValue">Value used in case of exception (e.g. if there is no argument).</param>
        /// <returns>Returns the argument as int, if it is possible.</returns>
        public static CommandLineArgument<int> GetArgumentAsInt(string argumentName, int defaultValue)
        {
            return Instance.ArgumentAsInt(argumentName, defaultValue);
        }

        /// <summary>
        /// Gets the argument, which should be converted, as T, if it is possible.
        /// </summary>
        /// <typeparam name="T">Type of the command line argument.</typeparam>
        /// <param name="argumentName">The argument name.</param>
        /// <param name="converter"></param>
        /// <returns>Returns the argument as &lt;T&gt;, if it is possible.</returns>
        public static CommandLineArgument<T> GetArgumentAs<T>(string argumentName,
                                                              Converter<string, T> converter)
        {
            // Falls back to default(T), such as 0 for int or null for reference types.
            return Instance.ArgumentAs(argumentName, converter, default(T));
        }

        #endregion Public methods

        #region Internal methods

        /// <summary>
        /// Internal method used by <see cref="CommandLineArgument{T}"/>, to read the assigned value of a command
        /// line argument.
        /// </summary>
        internal string this[string argumentName]
        {
            // Null when the argument was not given.
            get => cmdParser[argumentName];
        }

        #endregion Interna methods
    }
}
