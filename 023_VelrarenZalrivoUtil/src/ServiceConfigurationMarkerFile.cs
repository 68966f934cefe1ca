using System;
using System.Collections.Generic;
using System.IO;
using Velraren.Zalrivo.Util.Dictionary;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// The service's configuration marker: a "key=value" file with the keys ServiceUrl and
    /// ServiceRunning. A file that is missing or cannot be read throws.
    /// </summary>
    public class ServiceConfigurationMarkerFile : IZalrivoWebserviceConfiguration
    {
        public ServiceConfigurationMarkerFile(string fileName)
        {
            var map = new Dictionary<string, string>();
            using (var reader = new StreamReader(fileName))
            {
                new StringDictionaryStream(map, new PropertiesOptions { Trim = true }).Read(reader);
            }

            string value;
            ServiceUrl = map.TryGetValue("ServiceUrl", out value) ? value : String.Empty;
            ServiceRunning = map.TryGetValue("ServiceRunning", out value) && Boolean.Parse(value);
        }

        public string ServiceUrl { get; private set; }

        public bool ServiceRunning { get; private set; }
    }
}
