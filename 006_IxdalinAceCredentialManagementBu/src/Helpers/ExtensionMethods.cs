using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class ExtensionMethods
    {

        /// <summary>
        /// @@ ACE stores card numbers without zeros at the beginning.
        /// To compare the actual card numbers from the device with the numbers from the database the zeros must be trimmed.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string TrimZerosCard(this string number)
        {
            // A null or empty input comes back as it is.
            if (number.IsNullOrEmpty()) { return number; }


            var actual = number.TrimStart('0');

            // A code made only of zeros stays unchanged, e.g. "000" stays "000", so it is never
            // emptied.
            if (actual.IsNullOrEmpty()) { return number; }

            // A one-digit result keeps one zero when the input had more than two characters, e.g.
            // "0005" gives "05" but "05" gives "5".
            if (number.Length > 2 && actual.Length == 1) { return "0" + actual; }

            return actual;

        }


        /// <summary>
        /// @@ Checks if specified value is null or empty
        /// </summary>
        /// <returns></returns>
        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// @@ ExtensionMethod to make access check more readable
        /// </summary>
        /// <param name="item"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool HaveAccessToField(this Dictionary<string, ConfigurationSystemByGroup> item, string key) =>
            item.TryGetValue(key, out ConfigurationSystemByGroup c) && c.Value == "1" ? true : false;

        /// <summary>
        /// ExtensionMethod to convert first char of the word to upper
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string FirstCharToUpper(this string input) =>
        input switch
        {
            null => throw new ArgumentNullException(nameof(input)),
            "" => throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input)),
            _ => input.First().ToString().ToUpper() + input.Substring(1)
        };


        /// <summary>
        /// Resolved from the application base directory, not the working directory.
        /// </summary>
        public static string GetPathToStaticFile
        {
            get
            {
                return Path.Combine(AppContext.BaseDirectory, "ClientApp", "build");
            }
        }
    }
}
