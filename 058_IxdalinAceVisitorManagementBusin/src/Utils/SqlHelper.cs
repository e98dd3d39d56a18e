/*
 * Doubles every single quote for use inside a SQL string literal; null or empty is returned
 * unchanged.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Utils
{
    internal static class SqlHelper
    {
        public static string Escape(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            return str.Replace("'", "''");
        }

    }
}
