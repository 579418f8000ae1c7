/*
 * Sends plain mail through System.Web.Mail to a configurable SMTP server, localhost by default.
 * The no-attachment and single-attachment Send overloads wrap their argument in a one-element
 * array and pass it to the array form, which builds the message, adds credentials and attachments,
 * and reports the outcome as a bool.
 */
using System;
using System.Web.Mail;

namespace Depth.String
{
	public class systemMail
	{
		private string _smtpServer="localhost";
		private string _password;
		private string _userName;

		public systemMail()
		{

		}

		public systemMail(string smtpServer, string username, string password)
		{

			this._smtpServer = smtpServer;
			this._userName = username;
			this._password = password;

		}

		public string SmtpServer 
		{
			get
			{
				return _smtpServer;
			}
			set
			{
				_smtpServer = value;
			}
		}

		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
			}
		}

		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				_userName = value;
			}
		}


		/// <summary>
		/// Sends a mail messages
		/// </summary>
		public bool Send(string to, string from, string subject, string message)
		{
			return Send(to, from, subject, message ,string.Empty);
		}

		public bool Send(string to, string from, string subject, string message, string attachment)
		{
			string[] attachments = new string[1];
			attachments[0] = attachment;
			return Send(to, from, subject, message, attachments);
		}
		
		public bool Send(string to, string from, string subject, string message, string[] Attachments)
		{

			try
			{
				MailMessage mail = new MailMessage();
				mail.To = to;
				mail.From = from;
				mail.Subject = subject;
				mail.Body = message;

				// Credentials are added only when both are non-null, so the parameterless
				// constructor sends without authentication.
				if (UserName != null && Password != null) 
				{
					mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
					mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", UserName);
					mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", Password);
				}

				if (Attachments.Length > 0)
				{
					for (int i=0; i < Attachments.Length; i++)
					{
						// Skips null and empty paths, which is how the string.Empty from the
						// no-attachment overload is ignored.
						if ((Attachments[i] != null) && (Attachments[i] != "" ) && (Attachments[i] != string.Empty))
						{			
							MailAttachment attachment = new MailAttachment(Attachments[i]);	
							mail.Attachments.Add(attachment);
						}
					}
				}
				
				// SmtpMail.SmtpServer is static and shared by every sender in the process, so it
				// is set just before each send.
				SmtpMail.SmtpServer = SmtpServer;
				SmtpMail.Send(mail);
				return true;
			}
			catch
			{
				// Any failure, including a missing attachment file or a null array, is reported
				// only as false.
				return false;
			}
		}
	}

}
