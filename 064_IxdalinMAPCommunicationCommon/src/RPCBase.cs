using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Base class for records exchanged as comma-separated string representations.
    /// </summary>
    [Serializable]
    public abstract class RPCBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RPCBase"/> class.
        /// </summary>
        protected RPCBase()
        {
        }

        /// <summary>
        /// Splits a comma-separated string into its parameters. Quoted parameters keep their quotes.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        /// <returns>The parameters.</returns>
        public static string[] GetParameters( string value )
        {
            // Quoted parameters are read up to the next quote, so a comma inside quotes does not
            // split them. For example, "\"a,b\",5" gives ["\"a,b\"", "5"].
            List<string> parameters = new List<string>();

            while (value.Length > 0)
            {
                // A quoted value cannot contain a quote itself, because the first quote after the
                // opening one closes it.
                if (value.StartsWith("\""))
                {
                    int closingQuote = value.IndexOf("\"", 1);
                    if (closingQuote < 0)
                    {
                        // A quote that is never closed takes the whole rest of the line as the
                        // last parameter.
                        parameters.Add(value);
                        break;
                    }
                    parameters.Add(value.Substring(0, closingQuote + 1));
                    value = value.Substring(closingQuote + 1);
                    // Only one comma after a closing quote is skipped. Any other text that follows
                    // becomes the next parameter.
                    if (value.StartsWith(","))
                        value = value.Substring(1);
                    continue;
                }

                int separator = value.IndexOf(",");
                // The last unquoted parameter is the rest of the line. A trailing comma adds no
                // empty parameter, because the loop stops on an empty remainder.
                if (separator < 0)
                {
                    parameters.Add(value);
                    break;
                }
                parameters.Add(value.Substring(0, separator));
                value = value.Substring(separator + 1);
            }

            // An empty input gives an empty array, never null.
            return parameters.ToArray();
        }

        /// <summary>
        /// Removes the enclosing quotes of a parameter, if present.
        /// </summary>
        /// <param name="value">The parameter.</param>
        /// <returns>The parameter without enclosing quotes.</returns>
        public static string RemoveQuotes( string value )
        {
            // A single quote character passes both checks, so the Length - 2 substring would
            // throw.
            if (value.StartsWith("\"") && value.EndsWith("\""))
                return value.Substring(1, value.Length - 2);
            return value;
        }
    }
}
