/*
 * Translates an St4 status code into an availability status name, matching exactly and
 * case-sensitively. Any code not in the table returns an empty string, which the node handler uses
 * to skip that entry. Several codes share a status; for example, S3 and S9 both give Available.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal static class AvailabilityStatusProvider
    {
        private static readonly Dictionary<string, string> MappingAvailabilityStatus =
            new Dictionary<string, string>
                {
                    { "S2", "AvailableSoon" },
                    { "S3", "Available" },
                    { "S9", "Available" },
                    { "SB", "LimitedStock" },
                    { "SA", "Discontinued" },
                    { "S5", "Discontinued" }
                };

        public static string ConvertToAvailabilityStatus(string st4Status)
        {
            string result = string.Empty;
            if (MappingAvailabilityStatus.ContainsKey(st4Status))
            {
                result = MappingAvailabilityStatus[st4Status];
            }

            return result;
        }
    }
}
