// Stand-in for the message types of the Rebex mail library (Rebex.Mail), a paid product, with only
// the members the project calls. The message only holds what it is given; Rebex.Net.Smtp turns it
// into a System.Net.Mail message when it is sent.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
    public enum MailPriority
    {
        Normal,
        Low,
        High
    }

    public class MailMessage
    {
        public MailMessage()
        {
            Attachments = new AttachmentCollection();
            Bcc = new MailAddressCollection();
            CC = new MailAddressCollection();
            To = new MailAddressCollection();
            ReplyTo = new MailAddressCollection();
            Headers = new HeaderCollection();
            Priority = MailPriority.Normal;
        }

        public string BodyHtml { get; set; }

        public string BodyText { get; set; }

        /// <summary>Encoding of the subject, bodies and headers; null keeps System.Net.Mail's default.</summary>
        public Encoding DefaultCharset { get; set; }

        public MailAddress From { get; set; }

        public MailPriority Priority { get; set; }

        public MailAddress Sender { get; set; }

        public string Subject { get; set; }

        public AttachmentCollection Attachments { get; private set; }

        public MailAddressCollection Bcc { get; private set; }

        public MailAddressCollection CC { get; private set; }

        public MailAddressCollection To { get; private set; }

        public MailAddressCollection ReplyTo { get; private set; }

        public HeaderCollection Headers { get; private set; }
    }

    /// <summary>
    /// The content is read when the attachment is made, so the file or stream it came from is neither
    /// held open nor disposed by the send; a stream is read from its current position, which is put
    /// back afterwards when the stream can seek.
    /// </summary>
    public class Attachment
    {
        private readonly byte[] _content;
        private readonly string _fileName;
        private readonly string _mediaType;

        public Attachment(string path, string fileName, string mediaType)
        {
            _content = File.ReadAllBytes(path);
            _fileName = fileName ?? Path.GetFileName(path);
            _mediaType = mediaType;
        }

        public Attachment(Stream input, string fileName, string mediaType)
        {
            long position = input.CanSeek ? input.Position : 0;
            using (MemoryStream copy = new MemoryStream())
            {
                input.CopyTo(copy);
                _content = copy.ToArray();
            }
            if (input.CanSeek)
            {
                input.Position = position;
            }
            _fileName = fileName;
            _mediaType = mediaType;
        }

        internal System.Net.Mail.Attachment ToNetAttachment()
        {
            MemoryStream stream = new MemoryStream(_content, false);
            if (string.IsNullOrEmpty(_mediaType))
            {
                return new System.Net.Mail.Attachment(stream, _fileName);
            }
            return new System.Net.Mail.Attachment(stream, _fileName, _mediaType);
        }
    }

    public class AttachmentCollection
    {
        private readonly List<Attachment> _items = new List<Attachment>();

        public void Add(Attachment attachment)
        {
            _items.Add(attachment);
        }

        internal IEnumerable<Attachment> Items
        {
            get { return _items; }
        }
    }
}
