/*
 * Checks for a different program version by downloading an update manifest with WebClient and
 * handing it to the injected parser. The manifest URL is a template whose ProductCode placeholder
 * is filled from the licence edition's product code. Download and parse failures both surface as
 * CannotPerformProgramUpdateCheckException.
 */
using System;
using System.Net;
using Velraren.Zalrivo.Util;
using log4net;

using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
	public class WebProgramUpdateChecker : IProgramUpdateChecker
	{
		protected static ILog _log = LogManager.GetLogger( typeof( WebProgramUpdateChecker ) );
		private readonly IProgramUpdateManifestParser _parser;
		private readonly Uri _manifestUrl;
		private readonly ILicenceProvider _licenceProvider;

		public WebProgramUpdateChecker(IProgramUpdateManifestParser parser, Uri manifestUrl, ILicenceProvider licenceProvider)
		{
			if (parser == null)
				throw new ArgumentNullException("parser");

			if (manifestUrl == null)
				throw new ArgumentNullException("manifestUrl");

		    if (licenceProvider == null)
		        throw new ArgumentNullException("licenceProvider");

			_parser = parser;
			_manifestUrl = manifestUrl;
            _licenceProvider = licenceProvider;
		}

		public ZalrivoProductInfo CheckNewVersion(Version currentVersion)
		{
			string manifest = null;

			// Only WebException is wrapped here; other errors while building the URL, such as a
			// null Edition, propagate unchanged.
			using (WebClient client = new WebClient())
			{
				try
				{
                    string productCode = CreateParameterBasedOnLicense();
				    var url = _manifestUrl.ToString().FormatWith(new {ProductCode = productCode});
					_log.DebugFormat("Retrieving manifest file from location: {0}", url);

					manifest = client.DownloadString( url );

					_log.Debug("File successfully downloaded from the remote server.");
				}
				catch (WebException e)
				{
					throw new CannotPerformProgramUpdateCheckException("Unable to download manifest file.", e);
				}
			}

			try
			{
				ZalrivoProductInfo productInfo = _parser.Parse(manifest);

				if (productInfo != null)
				{
					Version productInfoVersion = Version.Parse(productInfo.ProgramVersion);
                    // Any version differing from the current one, older or newer, is returned; an
                    // equal version falls through to null.
                    if (currentVersion != productInfoVersion)
						return productInfo;
				}
			}
			catch (Exception e)
			{
				// Failures from Parse and Version.Parse alike are logged with the raw manifest and
				// wrapped.
				_log.DebugFormat("Unable to parse retrieved manifest file {0}", manifest);
				throw new CannotPerformProgramUpdateCheckException("Unable to parse retrieved manifest file", e);
			}

			return null;
		}

	    private string CreateParameterBasedOnLicense()
	    {
            var result = _licenceProvider.Edition.ProductCode.ToLower();
            // Example: product code "ABC" with licence type 9 gives "abc_edu"; any other type
            // gives "abc".
            if (_licenceProvider.ActiveLicenseType == 9)
                return result + "_edu";

	        return result;
	    }
	}
}
