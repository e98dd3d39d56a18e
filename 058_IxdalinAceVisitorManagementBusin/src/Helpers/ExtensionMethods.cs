using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification;
using Notification = Ixdalin.Ace.VisitorManagement.Data.Models.Notification;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    /// <summary>
    /// Extension method for String
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// A whole e-mail address (name@domain); null or empty is not one.
        /// </summary>
        public static bool IsValidEmail(this string email)
        {
            return !string.IsNullOrWhiteSpace(email) && System.Net.Mail.MailAddress.TryCreate(email, out var address) && address.Address == email.Trim();
        }

        /// <summary>
        /// Trim the zero characters at the beginning of it
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string TrimZerosCard(this string number)
        {
            if (number.IsNullOrEmpty())
            {
                return number;
            }

            // Null or empty input is returned as is.
            string result = number.TrimStart('0');

            if (result.IsNullOrEmpty())
            {
                // An all-zero number such as "0000" trims to nothing, so the original text is
                // returned unchanged rather than an empty string.
                return number;
            }
            else if (number.Length > 2 && result.Length == 1)
            {
                // A trimmed result of one digit is padded back to two when the input had more than
                // two characters, so "007" becomes "07", while "07" becomes "7".
                return "0" + result;
            }

            return result;
        }

        /// <summary>
        /// Validate it is empty or null
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }
        public static bool HaveAccessToField(this Dictionary<string, ConfigurationSystemByGroup> item, string key)
        {
            if (item.TryGetValue(key, out var value))
            {
                // Only the exact value "1" grants access; a missing key denies it.
                return value.Value == "1";
            }

            return false;
        }

        /// <summary>
        /// Set the first letter in Upper
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static string FirstCharToUpper(this string input) =>
        input switch
        {
            null => throw new ArgumentNullException(nameof(input)),
            "" => throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input)),
            _ => input.First().ToString().ToUpper() + input.Substring(1)
        };

        /// <summary>
        /// Split the string in some pieces, the numbers parameter is the size of each piece.
        /// </summary>
        /// <param name="sourceString"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static IEnumerable<string> Split(this string sourceString, int number)
        {
            if (string.IsNullOrEmpty(sourceString) || number < 1)
            {
                // Empty input or a size below 1 yields one empty string, not an empty sequence.
                yield return string.Empty;
                yield break;
            }

            var start = 0;
            while (start < sourceString.Length)
            {
                // The last piece may be shorter: "abcde" with size 2 gives "ab", "cd", "e".
                yield return sourceString.Substring(start, Math.Min(number, sourceString.Length - start));
                start = start + number;
            }
        }

        /// <summary>
        /// Stored notifications as the service returns them; the trigger times are read from their stored text.
        /// </summary>
        public static IQueryable<NotificationItem> ToNotificationItem(this IQueryable<Notification> items)
        {
            return items.Select(n => new NotificationItem
            {
                NotificationID = n.NotificationID,
                IsEnable = n.IsEnable,
                Emails = n.Emails,
                TriggerTimes = n.TriggerTimes.TransformFromTriggerTime(),
                LastSuccessfulSend = n.LastSuccessfulSend
            });
        }

        /// <summary>
        /// Convert the string to array of date
        /// </summary>
        /// <param name="triggerTimes"></param>
        /// <returns></returns>
        public static DateTimeOffset[] TransformFromTriggerTime(this string triggerTimes)
        {
            if (string.IsNullOrEmpty(triggerTimes))
            {
                return new DateTimeOffset[0];
            }

            // Both '|' and ';' separate entries; empty entries are dropped, so "08:00||09:30"
            // gives two times.
            var times = triggerTimes.Split(new[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new DateTimeOffset[times.Length];

            if (times is not null and { Length: > 0 })
            {
                for (int i = 0; i < times.Length; i++)
                {
                    // Whitespace-only entries are skipped but keep their slot, leaving the default
                    // DateTimeOffset at that index.
                    if (!string.IsNullOrWhiteSpace(times[i]))
                    {
                        // Throws FormatException on text that does not parse; a time-only entry
                        // such as "08:30" takes the current date.
                        result[i] = DateTimeOffset.Parse(times[i]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Convert the date time collection to string text with trigger time.
        /// </summary>
        /// <param name="triggerTimes"></param>
        /// <returns></returns>
        public static string TransformToTriggerTime(this DateTimeOffset[] triggerTimes)
        {
            if (triggerTimes is not null and { Length: > 0 })
            {
                string result = string.Empty;

                for (int i = 0; i < triggerTimes.Length; i++)
                {
                    // Only hour and minute are kept, so the date and offset are lost; a bar goes
                    // between entries only, e.g. "08:00|09:30".
                    result += (string.IsNullOrWhiteSpace(result) ? "" : "|") + triggerTimes[i].ToString("HH:mm");
                }

                return result;
            }

            // Null and empty arrays both give null, not an empty string.
            return null;
        }
    }
}
