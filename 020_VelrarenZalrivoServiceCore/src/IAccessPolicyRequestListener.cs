/*
 * Serves a cross-domain client access policy file over HTTP from the program files folder. Start
 * launches a thread-pool loop that keeps one asynchronous accept pending at a time. The callback
 * signals the loop to post the next accept, then answers the request. A GET on the policy file's
 * path returns the file's text, and any other path gets a 404 page. Stop and Close hand off to the
 * underlying HttpListener, and the loop exits once it is no longer listening.
 */
using System;
using log4net;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using ThreadPool = System.Threading.ThreadPool;
using System.Reflection;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Service.Core
{
  /// <summary>
  /// Provides methods that allow services to respond to cross-domain policy file requests.
  /// </summary>
  public interface IAccessPolicyRequestListener
  {
    void Start();
    void Stop();
    void Close();
  }

    /// <summary>
    /// Provides methods that allow services to respond to cross-domain policy file requests for Silverlight.
    /// </summary>
    /// <example>
    /// The following example shows how to configure a web service to respond to cross-domain policy file requests.
    /// <code>
    ///
    /// public class Program
    /// {
    ///     private HttpDomainAccessPolicyRequestListener _accessPolicyListener;
    ///
    ///     public void Main(string[] args)
    ///     {     
    ///         string listenAddress = String.Format("http://{0}:{1}{2}", domainToFileUrl.Host, domainToFileUrl.Port, "/");
    ///         this._accessPolicyListener = new HttpDomainAccessPolicyRequestListener(listenAddress);
    ///         this._accessPolicyListener.Start();  
    ///     }
    /// }
    /// 
    /// </code>
    /// </example>
    public class HttpDomainAccessPolicyRequestListener : IAccessPolicyRequestListener
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string DefautPolicyFile = "ClientAccessPolicy.xml";
        private const String NotFoundResponseString = "<html><head><title>404 Not Found</title></head><body>404. Requested content was not found.</body></html>";

        private readonly HttpListener _httpListener = new HttpListener();
        /// <summary>
        /// Couples the accept loop to the callback: the loop waits on it after each
        /// BeginGetContext, and the callback sets it as soon as EndGetContext returns or fails.
        /// </summary>
        private readonly AutoResetEvent _listenForNextRequest = new AutoResetEvent(false);
        private readonly String _listenAddress;

        /// <summary>
        /// Holds DateTime.MinValue until the policy file has been read once.
        /// </summary>
        private DateTime _lastClientAccessPolicyModifyDate;
        private readonly String _clientAccessPolicyFilePathAndName;
        private readonly String _clientAccessPolicyFileName;
        private string _clientAccessPolicyContentsString;

        /// <summary>
        /// Initializes a new instance of the HttpDomainAccessPolicyRequestListener class.
        /// <para>This class is used for requesting clientaccesspolicy.xml file for Silverlight or flash player.</para>
        /// </summary>
        /// <param name="listenAddress">Listen address string in http[s]://hostname:port/ format</param>
        /// <param name="policyFile">Alternative policy file name in the installation path.</param>
        public HttpDomainAccessPolicyRequestListener(string listenAddress, string policyFile)
        {
            _log.Debug("Initializing HTTP domain access policy request listener: " + listenAddress);

            this._listenAddress = listenAddress;

            // A null file name falls back to ClientAccessPolicy.xml. The name is also the URL path
            // the callback matches against.
            _clientAccessPolicyFileName = policyFile ?? DefautPolicyFile;
            _clientAccessPolicyFilePathAndName = Path.Combine(Velraren.Net.Util.ProductPaths.Instance.ProgramFiles, _clientAccessPolicyFileName);
            _httpListener.Prefixes.Add(this._listenAddress);
        }

        public HttpDomainAccessPolicyRequestListener(string listenAddress)
            : this(listenAddress, DefautPolicyFile)
        {
        }

        public void Start()
        {
            // Without this guard, a second Start would queue a second accept loop on the same
            // listener.
            if (_httpListener.IsListening)
            {
                return;
            }
            _log.Debug("Starting HttpDomainAccessPolicyRequestListener.");
            _httpListener.Start();             
            ThreadPool.QueueUserWorkItem(Listen);        
        }

        public void Stop()
        {
            _log.Debug("Stopping HttpDomainAccessPolicyRequestListener.");
            _httpListener.Stop();
        }

        public void Close()
        {
            _httpListener.Close();
        }
      
        /// <summary>
        /// Runs on a thread-pool thread. Exceptions are logged and the loop goes on, so only
        /// IsListening turning false, after Stop or Close, ends it.
        /// </summary>
        private void Listen(object state) 
        {
            while (_httpListener.IsListening) 
            {
                try 
                {
                    _httpListener.BeginGetContext(ListenerCallback, _httpListener);
                    // This blocks until the callback has at least finished EndGetContext, so no
                    // more than one accept is pending at a time. Requests are still answered while
                    // the next accept waits.
                    _listenForNextRequest.WaitOne();
                }catch (ApplicationException e){
                    _log.Warn("Application exception caught:", e);
                }catch (ObjectDisposedException e)
                {
                    _log.Warn("The listener object has already been disposed!", e);
                }catch (Exception e){
                    _log.Warn("Exception caugh in listener object thread: ", e);
                }                
            }
        }

        private void ListenerCallback(IAsyncResult ar) 
        {
            _log.Debug("ListenerCallback called.");
            var listener = ar.AsyncState as HttpListener;
            if (listener == null)
            {
                _log.Fatal("No state object.");
                return;
            }

            HttpListenerContext context;
            
            try
            {
                context = listener.EndGetContext(ar);
            }
            catch(Exception e)
            {
                _log.Error("Error in EndGetContext callback.", e);
                return;
            }
            finally
            {    
                // Signalling in finally releases the loop on success and on failure alike. The
                // rest of the request is then handled on this callback's thread.
                _listenForNextRequest.Set();
            }
                
            HttpListenerRequest request= context.Request;

            if (request.HasEntityBody)
            {
                // Any request body is read to the end and thrown away; only the URL decides the
                // answer.
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                { 
                    reader.ReadToEnd();
                }                    
            }
                
            
            _log.Debug("Request URL AbsolutePath: " + request.Url.AbsolutePath);

            // The match ignores case but must be the whole path. For example,
            // /clientaccesspolicy.xml matches, but /sub/ClientAccessPolicy.xml gets a 404.
            if (request.Url.AbsolutePath.ToLower() == "/" + _clientAccessPolicyFileName.ToLower())
            {
                // Under the checks in IsNewerPolicyFileAvailable, the file is read again on almost
                // every matching request once it has loaded.
                if (IsNewerPolicyFileAvailable())
                {
                    GetPolicyContent();
                }

                // When the policy file is missing or empty, a 404 is sent.
                if (!String.IsNullOrEmpty(_clientAccessPolicyContentsString))
                {
                    using (HttpListenerResponse response = context.Response)
                    {
                        byte[] buffer = Encoding.UTF8.GetBytes(this._clientAccessPolicyContentsString);
                        // The length is the UTF-8 byte count, not the character count. Disposing
                        // the response then closes it and sends the body.
                        response.ContentLength64 = buffer.LongLength;

                        response.OutputStream.Write(buffer, 0, buffer.Length);

                    }
                }
                else
                {
                    Output404Response(context);
                }
            }
            else
            {
                Output404Response(context);
            }
        }

        private static void Output404Response(HttpListenerContext context)
        {
            _log.Warn("Sending 404 result...");

            // The status code is set before anything is written to the output stream.
            context.Response.StatusCode = 404;

            using (HttpListenerResponse resp = context.Response)
            {
                byte[] content = Encoding.UTF8.GetBytes(NotFoundResponseString);
                resp.OutputStream.Write(content, 0, content.Length);
            }
                
        }

        private void GetPolicyContent()
        {
            // If the file is deleted after a successful load, this returns early. The content read
            // earlier stays in memory and is still served.
            if (!File.Exists(_clientAccessPolicyFilePathAndName))
            {
                _log.Warn("No policy file at " + _clientAccessPolicyFilePathAndName);
                return;
            }
          
            // Recording the write time here is what moves the stored date off DateTime.MinValue.
            _lastClientAccessPolicyModifyDate = File.GetLastWriteTime(_clientAccessPolicyFilePathAndName);
            using (var sr = File.OpenText(_clientAccessPolicyFilePathAndName))
            {
                _clientAccessPolicyContentsString = sr.ReadToEnd();
            }
        }

        private bool IsNewerPolicyFileAvailable()
        {
            // A missing file or empty cached content asks for a read attempt.
            if (!File.Exists(_clientAccessPolicyFilePathAndName) ||
                String.IsNullOrEmpty(_clientAccessPolicyContentsString))
            {
                return true;
            }

            // This is false only when content exists but no read ever stored a date. Otherwise the
            // method returns true.
            if (_lastClientAccessPolicyModifyDate == DateTime.MinValue)
            {
                return false;
            }

            return true;
        }      
    }
}
