using System;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace Velraren.Net.Console.Iface
{
    /// <summary>
    /// Enables formatting of multiple string templates at once.
    /// </summary>
    public class MultiTemplateFormatter
    {
        private const string RESOURCE_KEY_PREFIX = "@";

        /// <summary>
        /// Resource type.
        /// </summary>
        private readonly Type _resourceType;
        /// <summary>
        /// Internal instance of resource manager to be used.
        /// </summary>
        private readonly ResourceManager _resourceManager;

        /// <summary>
        /// Initializes a <code>MultiTemplateFormatter</code> that forms output from string templates described by resource keys.
        /// </summary>
        /// <param name="resourceType">Resource class containing templates.</param>
        public MultiTemplateFormatter(Type resourceType)
        {
            // set type
            _resourceType = resourceType;
            // and instantiate resource manager
            if (_resourceType != null)
            {
                // With no resource type the manager stays null, and every later lookup is guarded
                // by the same null check on the type.
                _resourceManager = new ResourceManager(_resourceType);
            }
        }

        /// <summary>
        /// Formats the string using specified templates and arguments.
        /// </summary>
        /// <param name="templates">String templates. The templates may be literal strings, or resource keys for resource manager (when initialized).</param>
        /// <param name="cultureInfo">Culture information for formating the resource.</param>
        /// <param name="args">The arguments for the string. The arguments should be resource keys for resource manager (when initialized) mixed with other literal values.</param>
        /// <returns>
        /// Result of formating an array of strings.
        /// </returns>
        public string[] Format(string[] templates, CultureInfo cultureInfo, params object[] args)
        {
            // validate arguments
            if (templates == null)
            {
                throw new ArgumentNullException("templates", "Null templates array");
            }
            if (args == null)
            {
                throw new ArgumentNullException("args", "Null arguments array");
            }

            // if the culture is not specified, use the current one
            if (cultureInfo == null)
            {
                cultureInfo = Thread.CurrentThread.CurrentCulture;
            }

            // Output is index-aligned with the input: template j yields result j, and an empty
            // templates array yields an empty result.
            var result = new string[templates.Length];

            // arguments-after-substitution store
            var processedArgs = args;
            
            // in case our resource is specified...
            if (_resourceType != null)
            {
                // ..we have to reformat the inputs as well
                processedArgs = new object[args.Length];
                // Arguments are resolved once, before any template, so every template sees the
                // same substituted values.
                for (int i = 0; i < args.Length; ++i)
                {
                    string formatedArgument = null;

                    // if the argument is a resource reference format it
                    if (args[i] is String)
                    {
                        // Only string arguments are candidates for lookup; numbers and other
                        // objects pass through unchanged.
                        var key = StripResourceKeyPrefix(args[i] as String);
                        if (key != null)
                        {
                            formatedArgument = _resourceManager.GetString(key, cultureInfo);
                        }
                    }

                    // A key the resource manager does not know falls back to the original
                    // argument, prefix included, rather than to null.
                    processedArgs[i] = formatedArgument ?? args[i];
                }
            }

            // for each template perform string formating
            for (int j = 0; j < templates.Length; ++j)
            {
                // find the the appropriate resource
                string formatedTemplate = null;
                if (_resourceType != null)
                {
                    var key = StripResourceKeyPrefix(templates[j]);
                    if (key != null)
                    {
                        formatedTemplate = _resourceManager.GetString(key, cultureInfo);
                    }
                }

                // A resource template may itself contain format placeholders; a mismatch between
                // placeholders and the argument count makes string.Format throw FormatException.
                result[j] = string.Format(formatedTemplate ?? templates[j], processedArgs);
            }

            return result;
        }

        /// <summary>
        /// Extracts text after the resource key prefix (if present at all).
        /// </summary>
        /// <param name="token">Token containing resource key with specified prefix</param>
        /// <returns>Result of extraction of the prefix. If the input doesn't contain explicit key prefix, <code>null</code> is returned, otherwise the inner text is returned.</returns>
        protected virtual string StripResourceKeyPrefix(string token)
        {
            // A null template or string argument reaching here throws NullReferenceException,
            // since StartsWith is called on it.
            if (token.StartsWith(RESOURCE_KEY_PREFIX))
            {
                return token.Substring(RESOURCE_KEY_PREFIX.Length);
            }

            return null;
        }
    }
}
