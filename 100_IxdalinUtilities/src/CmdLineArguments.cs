using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// A simple command line argument parser
    /// </summary>
    public class CmdLineArguments
    {
        // Holds the Key/Value pairs
        private readonly IDictionary<string, string> parameters = new Dictionary<string, string>();

        // Holds the values that do not belong to a key
        private readonly IList<string> arguments = new List<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        public CmdLineArguments(string[] args, bool useSplitPatternForFilePath)
        {
            parseArguments(args, useSplitPatternForFilePath);
        }

        /// <summary>
        /// This method creates a parser with a default split pattern. Preferrably the overloaded Constructor should be used.
        /// </summary>
        /// <param name="args"></param>
        public CmdLineArguments(string[] args)
        {
            parseArguments(args, false);
        }

        /// <summary>
        /// This is the live dictionary, so changes made through it show up in every lookup on this
        /// instance.
        /// </summary>
        public IDictionary<string, string> Options => parameters;

        public IList<string> Arguments => arguments;

        /// <summary>
        /// check for the existence of a particular key
        /// </summary>
        public bool Contains(string key)
        {
            // Stored values are never null, so this is true exactly when the key was parsed. Keys
            // compare case-sensitively, and a null key throws.
            return this[key] != null;
        }

        /// <summary>
        /// Gets the arg according to the key
        /// </summary>
        public string this[string key]
        {
            get => parameters.TryGetValue(key, out var result) ? result : null;
        }

        /// <summary>
        /// Count of Key/Value pairs
        /// </summary>
        public int Count => parameters.Count;

        /// <summary>
        /// Returns true if there are no parameters
        /// </summary>
        public bool IsEmpty => Count == 0;
        
        /// <summary>
        /// Splits the arguments and stores them into the parameters dictionary
        /// </summary>
        /// <param name="args"></param>
        private void parseArguments(string[] args, bool useSplitPatternForFilePath)
        {
            // Leading "-", "--" or "/" and "=" always separate. Split keeps at most three pieces,
            // so "-key=a=b" gives "", "key" and "a=b".
            var splitPattern = @"^-{1,2}|^/|=";

            // ':' also separates unless file-path mode is asked for. Otherwise a bare value like
            // "c:\temp" splits into "c" and "\temp" and is read as a key.
            if (!useSplitPatternForFilePath)
            {
                splitPattern = @"^-{1,2}|^/|=|:";
            }

            var regSplitter = new Regex(splitPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

            // Strips one optional quote at each end, so "'abc'" becomes abc. The quotes need not
            // match.
            var trimmer = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            string lastArg = null;
            foreach (var argItem in args)
            {
                // One piece means no separator (a bare value). Two is a key with no value, such as
                // "-verbose". Three is a key with an inline value, such as "/key=value".
                var splitArgs = regSplitter.Split(argItem, 3);
                
                switch (splitArgs.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 1:
                    {
                        if (lastArg != null)
                        {
                            // When the parameters do not exist, then only keep.
                            /*
                             * if Parameters contains some key as 
                             * devlicense  c:/temp/license.xml  devlicense  c:/license.xml
                             * then the c:/license.xml has to be filtered out.
                             */
                            if (!parameters.ContainsKey(lastArg))
                            {
                                splitArgs[0] = trimmer.Replace(splitArgs[0], "$1");
                                parameters.Add(lastArg, splitArgs[0]);
                            }

                            lastArg = null;
                        }
                        else
                        {
                            // A value with no pending key is kept, in order, as a positional
                            // argument.
                            arguments.Add(splitArgs[0]);
                        }

                        break;
                    }
                    case 2:
                    {
                        // Found a key with a forward slash - store the previous, if any
                        if (lastArg != null && !parameters.ContainsKey(lastArg))
                        {
                            // A key followed directly by another key is a flag and is stored as
                            // "true".
                            parameters.Add(lastArg, "true");
                        }

                        lastArg = splitArgs[1];
                        break;
                    }
                    case 3:
                    {
                        // Found a key/value combo
                        if (lastArg != null && !parameters.ContainsKey(lastArg))
                        {
                            parameters.Add(lastArg, "true");
                        }

                        lastArg = splitArgs[1];

                        // The first occurrence of a key wins; a later value for the same key is
                        // dropped.
                        if (!parameters.ContainsKey(lastArg))
                        {
                            splitArgs[2] = trimmer.Replace(splitArgs[2], "$1");
                            parameters.Add(lastArg, splitArgs[2]);
                        }

                        lastArg = null;
                        break;
                    }
                }
            }

            // Anything left is really a boolean
            if (lastArg != null && !parameters.ContainsKey(lastArg))
            {
                parameters.Add(lastArg, "true");
            }
        }
    }
}
