/*
 * Turns the process arguments into key/value settings for configuration lookup. A second argument
 * without a leading dash is kept under the key "file". Every argument containing -name=value adds
 * that pair.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    public class CommandLineConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// Environment.GetCommandLineArgs puts the executable path at index 0, which is why the
        /// other constructor checks the positional "file" argument at index 1.
        /// </summary>
        public CommandLineConfigurationProvider()
            : this( System.Environment.GetCommandLineArgs() )
        { }

        Dictionary<string, string> _values = new Dictionary<string, string>();

        internal CommandLineConfigurationProvider( string[] commandLineArgs )
        {
            if( commandLineArgs == null || commandLineArgs.Length <= 1 )
            {
                return;
            }

            if( !commandLineArgs[ 1 ].StartsWith( "-" ) )
            {
                _values.Add( "file", commandLineArgs[ 1 ] );
            }

            // The name is matched lazily up to the first "=", so -a=b=c gives name "a" and value
            // "b=c". The pattern is not anchored, so it is also tried on index 0 and on the "file"
            // argument.
            Regex regex = new Regex( @"-(?<name>.+?)=(?<val>.+)" );
            foreach( var command in commandLineArgs )
            {
                var matches = regex.Match( command );

                if( matches.Success )
                {
                    var parameterName = matches.Groups[ 1 ].Value.Trim( new[] { '"' } );
                    var parameterValue = matches.Groups[ 2 ].Value.Trim( new[] { '"' } );
                    // Surrounding quotes are trimmed. A later duplicate overwrites an earlier one,
                    // so -file=x replaces the positional "file" value without throwing.
                    _values[ parameterName ] = parameterValue;
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown key, which Configuration treats as a miss and moves on to
        /// the next provider.
        /// </summary>
        public string Get( string key )
        {
            string configValue;
            if( _values.TryGetValue( key, out configValue ) )
            {
                return configValue;
            }
            else
            {
                return null;
            }
        }
    }
}
