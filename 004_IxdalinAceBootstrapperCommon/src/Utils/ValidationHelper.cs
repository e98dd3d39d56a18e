/*
 * Stores validation rules per property name, each pairing a value getter with a predicate and a
 * failure message. CheckRules reports one property's first failing message and ValidateAll gives
 * an overall verdict; getters run only at check time, so rules see current values. A static helper
 * compares two SecureStrings through their unmanaged BSTR bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using Ixdalin.Ace.Bootstrapper.Common.Properties;

namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    internal class ValidationHelper
    {
        internal interface IRule
        {
            bool CheckRule();
            string Message { get; }
        }

        /// <summary>
        /// Defers reading the value until CheckRule, then passes it to the predicate; true means
        /// the rule holds.
        /// </summary>
        internal class Rule<T> : IRule
        {
            public Rule(Func<T> getter, Func<T, bool> check, string message)
            {
                Getter = getter;
                Check = check;
                Message = message;
            }

            public bool CheckRule()
            {
                return Check(Getter());
            }

            public Func<T> Getter { get; }
            public Func<T, bool> Check { get; }
            public string Message { get; }

        }

        private class RuleList : List<IRule> { }

        /// <summary>
        /// Rules per property name in registration order, which decides which message CheckRules
        /// reports first.
        /// </summary>
        private readonly Dictionary<string, RuleList> _rules;

        public ValidationHelper()
        {
            _rules = new Dictionary<string, RuleList>();
        }

        /// <summary>
        /// Creates the property's list on first use; repeated names append, so one property may
        /// carry several rules.
        /// </summary>
        public void AddRule(string propName, IRule rule)
        {
            if (!_rules.TryGetValue(propName, out var list))
            {
                list = new RuleList();
                _rules.Add(propName, list);
            }
            list.Add(rule);
        }

        public void AddRule(string propName, Func<string> getter, Func<string, bool> checker, string message)
            => AddRule(propName, new Rule<string>(getter, checker, message));
        public void AddRule(string propName, Func<int> getter, Func<int, bool> checker, string message)
            => AddRule(propName, new Rule<int>(getter, checker, message));

        public void AddNonEmptyRule(string propName, Func<string> getter, string message = null)
        {
            // Null and empty strings both fail; a null message falls back to the shared resource
            // text.
            AddRule(propName, getter, v => !string.IsNullOrEmpty(v), message ?? Resources.Validation_ValueMustBeSpecified);
        }

        public void AddMaxLenRule(string propName, Func<string> getter, int maxLen, string message = null)
        {
            // Null passes; with maxLen 3, "abc" passes and "abcd" fails, and the default message
            // is formatted with the limit.
            AddRule(propName, getter, v => (v == null || v.Length <= maxLen), message ?? string.Format(Resources.Validation_ValueTooLong, maxLen));
        }

        public string CheckRules(string propName)
        {
            if (!_rules.TryGetValue(propName, out var list))
            {
                return string.Empty;
            }

            // Rules run in order and stop at the first that fails, so later rules' getters are not
            // called.
            var firstFailing = list.FirstOrDefault(r => !r.CheckRule());

            if (firstFailing != null)
            {
                return firstFailing.Message;
            }

            return string.Empty;
        }

        public bool ValidateAll()
        {
            // True when no rule anywhere fails, including when nothing is registered; evaluation
            // stops at the first failure.
            return !_rules.Values.Any(rl => rl.Any(r => !r.CheckRule()));
        }

        public static bool SecureStringsAreEqual(SecureString stringOne, SecureString stringTwo)
        {
            if (stringOne == null && stringTwo == null)
            {
                return true;
            }
            if (stringOne == null || stringTwo == null)
            {
                return false;
            }

            IntPtr bstrOne = IntPtr.Zero;
            IntPtr bstrTwo = IntPtr.Zero;
            try
            {
                bstrOne = Marshal.SecureStringToBSTR(stringOne);
                bstrTwo = Marshal.SecureStringToBSTR(stringTwo);
                // The four bytes before a BSTR pointer hold its length in bytes, not characters;
                // "ab" gives 4, and the loop then compares those 4 bytes.
                int lengthOne = Marshal.ReadInt32(bstrOne, -4);
                int lengthTwo = Marshal.ReadInt32(bstrTwo, -4);
                if (lengthOne == lengthTwo)
                {
                    for (int x = 0; x < lengthOne; ++x)
                    {
                        byte byteOne = Marshal.ReadByte(bstrOne, x);
                        byte byteTwo = Marshal.ReadByte(bstrTwo, x);
                        if (byteOne != byteTwo)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            finally
            {
                // ZeroFreeBSTR wipes each buffer before freeing; the zero checks skip a copy that
                // was never made when a conversion threw.
                if (bstrTwo != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(bstrTwo);
                }
                if (bstrOne != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(bstrOne);
                }
            }
        }
    }
}
