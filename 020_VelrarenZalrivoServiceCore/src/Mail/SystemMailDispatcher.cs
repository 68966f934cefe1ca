/*
 * Turns MailMessageData into System.Net.Mail messages and sends them through one SmtpClient that
 * is created in the constructor and configured from the emails configuration on the first send.
 * Send and SendAsync both build the message with WrapMessage, call Configure while the _configured
 * flag is still false, and then hand the message to the client. The synchronous path disposes the
 * message at the end of a using block. The asynchronous path disposes it in a one-shot
 * SendCompleted handler, or in its catch block on failure. SendCompleted and SendAsyncCancel pass
 * straight through to the shared client.
 */
using System;
using System.Net;
using System.Net.Mail;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core.Mail
{
    public class SystemMailDispatcher : IMailDispatcher
	{
        protected Velraren.Zalrivo.Service.Database.EmailsConfiguration EmailsConfiguration
	    {
	        get
	        {
                return this._emailsConfiguration;
	        }
	    }

        protected SmtpClient SmtpClient
        {
            get
            {
                return this._smtpClient;
            }
        }

		static protected ILog _log = LogManager.GetLogger(typeof(SystemMailDispatcher));

        private readonly Velraren.Zalrivo.Service.Database.EmailsConfiguration _emailsConfiguration;
		private readonly SmtpClient _smtpClient;
		/// <summary>
		/// Set once by Configure and never reset, so settings changed in the configuration object
		/// after the first send are not applied to the client.
		/// </summary>
		private bool _configured = false;

        public SystemMailDispatcher(Velraren.Zalrivo.Service.Database.EmailsConfiguration emailsConfiguration)
		{
			if (emailsConfiguration == null)
			{
				throw new ArgumentNullException("emailsConfiguration", "Aplication level emails configuration must be set");
			}

			_emailsConfiguration = emailsConfiguration;
			_smtpClient = new SmtpClient();
		}
	 
		public void Send(MailMessageData messageData)
		{
			_log.DebugFormat("Sending e-mail message with subject {0} to {1}", messageData.Subject, messageData.To);

			// The using block disposes the message, and with it its attachments, even when
			// Configure or the send throws.
			using (MailMessage mail = WrapMessage(messageData))
			{
				if(!_configured)
				{
					Configure();
				}
				_smtpClient.Send(mail);
			}
		}

		public void SendAsync(MailMessageData messageData, object token)
		{
			_log.DebugFormat("Sending e-mail message with subject {0} to {1}", messageData.Subject, messageData.To);

			MailMessage mail = WrapMessage(messageData);
			// Declared as null before the lambda is assigned so the handler can refer to itself
			// and remove itself after firing once.
			SendCompletedEventHandler onCompleted = null;
			try
			{
				if (!_configured)
				{
					Configure();
				}
				// The message is disposed once the asynchronous send has completed.
				onCompleted = (sender, e) =>
					{
						_smtpClient.SendCompleted -= onCompleted;
						mail.Dispose();
					};
				_smtpClient.SendCompleted += onCompleted;
				_smtpClient.SendAsync(mail, token);
			}
			catch
			{
				// If Configure or SmtpClient.SendAsync throws, for example while another
				// asynchronous send is still running on the shared client, no completion event
				// will fire for this message. The handler is therefore removed and the message
				// disposed here before the exception is rethrown.
				if (onCompleted != null)
				{
					_smtpClient.SendCompleted -= onCompleted;
				}
				mail.Dispose();
				throw;
			}
		}

		public void SendAsyncCancel()
		{
			_smtpClient.SendAsyncCancel();
		}

		/// <summary>
		/// Handlers are attached to the shared client, so they receive the completion of every
		/// SendAsync call made through this dispatcher, alongside the internal disposal handlers.
		/// </summary>
		public event SendCompletedEventHandler SendCompleted
		{
			add { _smtpClient.SendCompleted += value; }
			remove { _smtpClient.SendCompleted -= value; }
		}

	 	#region Private Methods
		
		protected virtual void Configure()
		{
			// Credentials are set only when a login is given; with an empty login the client keeps
			// whatever credentials it already had.
			if (!String.IsNullOrEmpty(_emailsConfiguration.CredentialsLogin))
			{
				_smtpClient.Credentials = new NetworkCredential(_emailsConfiguration.CredentialsLogin,
				                                                _emailsConfiguration.CredentialsPassword);
			}
			_smtpClient.Port = _emailsConfiguration.SmtpPort;
			_smtpClient.Host = _emailsConfiguration.SmtpHost;
			_smtpClient.EnableSsl = _emailsConfiguration.EnableSsl;
			_smtpClient.Timeout = _emailsConfiguration.Timeout;

			_configured = true;
		}

		protected virtual MailMessage WrapMessage(MailMessageData messageData)
		{
			// One encoding from the message data is used for the body, the headers and the
			// subject.
			var resultMessage = new MailMessage
				{
					Body = messageData.Body,
					BodyEncoding = messageData.Encoding,
					DeliveryNotificationOptions = messageData.DeliveryNotificationOptions,
					From = messageData.From,
					HeadersEncoding = messageData.Encoding,
					IsBodyHtml = messageData.IsBodyHtml,
					Priority = messageData.Priority,
					Sender = messageData.Sender,
					Subject = messageData.Subject,
					SubjectEncoding = messageData.Encoding
				};

			// Attachments that are not file-backed are added as the same objects, so disposing the
			// wrapped message also disposes them.
			messageData.Attachments.ForEach(x => resultMessage.Attachments.Add(WrapAttachment(x)));

			messageData.Bcc.ForEach(x => resultMessage.Bcc.Add(x));

			messageData.CC.ForEach(x => resultMessage.CC.Add(x));
			messageData.To.ForEach(x => resultMessage.To.Add(x));
			messageData.ReplyTo.ForEach(x => resultMessage.ReplyToList.Add(x));

			// Headers are copied by position, pairing each key with the value stored at the same
			// index.
			for(var i = 0; i < messageData.Headers.Count; i ++)
			{
				resultMessage.Headers.Add(messageData.Headers.GetKey(i), messageData.Headers.Get(i));
			}

			return resultMessage;
		}

		static private Attachment WrapAttachment(Attachment input)
		{
			var result = input;
			if (input.ContentStream is System.IO.FileStream)
			{
				//exception can be rised when the file is already in use by another on the server (use filestram anyway)
				result = new Attachment(((System.IO.FileStream)input.ContentStream).Name, input.ContentType);
			}
			// The new attachment reads the file again from its path, with the original content
			// type; the original attachment and its stream are not added to the message.
			return result;
		}
		
		#endregion
    }
}
