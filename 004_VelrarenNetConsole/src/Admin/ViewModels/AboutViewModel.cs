using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    /// <summary>
    /// Prezentacny model panela informacii o produkte
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        /// <summary>
        /// Informacie o produkte
        /// </summary>
        private ZalrivoProductInfo _productInfo;

        /// <summary>
        /// Nazov produktu
        /// </summary>
        private string _productName = null;

        /// <summary>
        /// Informacie o produkte
        /// </summary>
        public ZalrivoProductInfo ProductInfo
        {
            get
            {
                return _productInfo;
            }
            set
            {
                _productInfo = value;
                RaisePropertyChanged("ProductInfo");
            }
        }

        /// <summary>
        /// Nazov produktu
        /// </summary>
        public string ProductName
        {
            get 
            {
                return _productName;
            }
            set
            { 
                _productName = value;
                RaisePropertyChanged("ProductName");
            }
        }

        /// <summary>
        /// Inicializuje novu inštanciu triedy <see cref="AboutViewModel"/>
        /// </summary>
        public AboutViewModel()
        {
            // Paired with NotifyWorkDone in the completion handler, so the busy state lasts until
            // the service replies.
            BusyIndicator.NotifyWorkStarted();

            ZalrivoApplication.ZalrivoConnectionPoint.GetZalrivoProductInfoCompleted += OnGetZalrivoProductInfoCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetZalrivoProductInfoAsync();
        }

        private void OnGetZalrivoProductInfoCompleted(object sender, GetZalrivoProductInfoCompletedEventArgs e)
        {
            // The handler detaches itself first, so it runs once per request and the long-lived
            // connection point does not keep this view model alive.
            ZalrivoApplication.ZalrivoConnectionPoint.GetZalrivoProductInfoCompleted -= OnGetZalrivoProductInfoCompleted;

            // A failed or null reply leaves the previous product info in place, but the busy
            // indicator is still released below.
            if (e.Error == null && !e.Cancelled && e.Result != null)
            {
                ProductInfo = e.Result;
            }

            BusyIndicator.NotifyWorkDone();
        }
    }
}
