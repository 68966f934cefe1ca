/*
 * Checks a password against a policy given as string key/value pairs and returns each broken rule
 * as a message from the supplied ResourceManager. The constructor requires all four policy keys
 * and keeps a copy of the dictionary. The private properties parse those strings on each read. An
 * empty array from GetErrors means the password passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Checks whether password candidate fulfills the security requirements.
    /// </summary>
    public class PasswordChecker
    {
        internal const string MinimumLengthKey = "Minimum Length";
        internal const string UseAlphanumericKey = "Use alpha-numeric characters";
        internal const string UseNonAlphanumericKey = "Use non alpha-numeric characters";
        internal const string AllowBlankPasswordKey = "Allow blank password";
        private readonly Dictionary<string, string> _configuration;
        private readonly ResourceManager _resourceManager;

        /// <summary>
        /// Values are parsed on every read, so a value such as "yes" or "8a" throws FormatException
        /// only when GetErrors reaches that rule, not in the constructor.
        /// </summary>
        private int MinimumLength { get { return int.Parse(_configuration[MinimumLengthKey]); } }
        private bool UseAlphanumeric { get { return bool.Parse(_configuration[UseAlphanumericKey]); } }
        private bool UseNonAlphanumeric { get { return bool.Parse(_configuration[UseNonAlphanumericKey]); } }
        private bool AllowBlankPassword { get { return bool.Parse(_configuration[AllowBlankPasswordKey]); } }

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="configData">Password policy description.</param>
        /// <param name="resourceManager">Resources that should be used for naming configuration keys.</param>
        /// <exception cref="ArgumentNullException">Fired when configuration data are missing.</exception>
        /// <exception cref="ArgumentException">Fired when configuration data don't contain all mandatory keys.</exception>
        public PasswordChecker(Dictionary<string, string> configData, ResourceManager resourceManager)
        {
            // Only the presence of each key is checked here, and the first missing key is the one
            // reported.
            if (configData == null) throw new ArgumentNullException("configData");
            if (!configData.ContainsKey(MinimumLengthKey)) throw new ArgumentException(String.Format("Missing key: '{0}'", MinimumLengthKey));
            if (!configData.ContainsKey(UseAlphanumericKey)) throw new ArgumentException(String.Format("Missing key: '{0}'", UseAlphanumericKey));
            if (!configData.ContainsKey(UseNonAlphanumericKey)) throw new ArgumentException(String.Format("Missing key: '{0}'", UseNonAlphanumericKey));
            if (!configData.ContainsKey(AllowBlankPasswordKey)) throw new ArgumentException(String.Format("Missing key: '{0}'", AllowBlankPasswordKey));

            // Because the dictionary is copied, later changes the caller makes to configData do
            // not alter this checker's policy.
            _configuration = new Dictionary<string, string>(configData);
            _resourceManager = resourceManager;
        }

        /// <summary>
        /// The rules are independent, so one password can yield several messages. With minimum
        /// length 8 and both character rules on, "" yields the L0201, L0202 and L0203 messages,
        /// plus L0200 when blanks are disallowed. A null password throws rather than counting as
        /// blank.
        /// </summary>
        public string[] GetErrors(string password)
        {
            if (password == null) throw new ArgumentNullException("password");

            var errors = new List<string>();

            if (password == String.Empty && !AllowBlankPassword)
            {
                errors.Add(_resourceManager.GetString("L0200"));
            }

            if (password.Length < MinimumLength)
            {
                // The resource string is used as a format pattern, with the minimum length as its
                // only argument.
                errors.Add(String.Format(_resourceManager.GetString("L0201"), MinimumLength));
            }

            if (UseAlphanumeric && !HasAlphanumericChars(password))
            {
                errors.Add(_resourceManager.GetString("L0202"));
            }

            if (UseNonAlphanumeric && !HasNonAlphanumericChars(password))
            {
                errors.Add(_resourceManager.GetString("L0203"));
            }
            return errors.ToArray();
        }

        /// <summary>
        /// Requires at least one letter and at least one numeric character, so "abc" fails and
        /// "abc1" passes.
        /// </summary>
        private static bool HasAlphanumericChars(string password)
        {
            bool hasDigit = false;
            bool hasLetter = false;
            foreach (var c in password)
            {
                if (char.IsLetter(c)) hasLetter = true;
                if (char.IsNumber(c)) hasDigit = true;
            }

            return hasDigit && hasLetter;
        }

        /// <summary>
        /// Any character that is neither a letter nor a digit counts, including a space. Returns
        /// false for an empty string.
        /// </summary>
        private static bool HasNonAlphanumericChars(string password)
        {
            foreach (var c in password)
            {
                if (!char.IsLetterOrDigit(c)) return true;
            }
            return false;            
        }
    }
}
