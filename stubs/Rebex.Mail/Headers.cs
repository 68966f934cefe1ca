// Stand-in for the address and header types of the Rebex mail library (Rebex.Mime.Headers), a paid
// product, with only the members the project calls. An address is checked by System.Net.Mail when
// it is made, so a malformed one throws here rather than at send time.
using System.Collections.Generic;

namespace Rebex.Mime.Headers
{
    public class MailAddress
    {
        private readonly System.Net.Mail.MailAddress _address;

        public MailAddress(string address, string displayName)
        {
            _address = new System.Net.Mail.MailAddress(address, displayName);
        }

        internal System.Net.Mail.MailAddress ToNetAddress()
        {
            return _address;
        }
    }

    public class MailAddressCollection
    {
        private readonly List<MailAddress> _items = new List<MailAddress>();

        public void Add(MailAddress address)
        {
            _items.Add(address);
        }

        internal IEnumerable<MailAddress> Items
        {
            get { return _items; }
        }
    }

    /// <summary>Extra message headers in the order added; a name may be added more than once.</summary>
    public class HeaderCollection
    {
        private readonly List<KeyValuePair<string, string>> _items = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value)
        {
            _items.Add(new KeyValuePair<string, string>(name, value));
        }

        internal IEnumerable<KeyValuePair<string, string>> Items
        {
            get { return _items; }
        }
    }
}
