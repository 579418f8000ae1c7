// Stand-in for the CDO for Windows (cdosys) and ADO COM interop types, with only the members
// Depth.String.Tester.CDOsendMail calls. MessageClass.Send hands the message to System.Net.Mail,
// using the configuration fields set on it (server, port, basic authentication, charset).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace ADODB
{
	public class Field
	{
		public object Value { get; set; }
	}

	public class Fields
	{
		private readonly Dictionary<string, Field> items = new Dictionary<string, Field>();

		public Field this[string name]
		{
			get
			{
				Field f;
				if (!items.TryGetValue(name, out f)) items[name] = f = new Field();
				return f;
			}
		}

		/// <summary>
		/// Does nothing: values set through the indexer count at once, whereas CDO applies
		/// configuration field changes only after Update is called.
		/// </summary>
		public void Update() { }
	}
}

namespace CDO
{
	public enum CdoSendUsing { cdoSendUsingPickup = 1, cdoSendUsingPort = 2 }

	public enum CdoProtocolsAuthentication { cdoAnonymous = 0, cdoBasic = 1, cdoNTLM = 2 }

	public interface IConfiguration
	{
		ADODB.Fields Fields { get; }
	}

	public interface IBodyPart
	{
		string Charset { get; set; }
	}

	public interface Message
	{
		string From { get; set; }
		string To { get; set; }
		string Subject { get; set; }
		string HTMLBody { get; set; }
		IConfiguration Configuration { get; }
		IBodyPart BodyPart { get; }
		IBodyPart HTMLBodyPart { get; }
		void Send();
	}

	public class MessageClass : Message
	{
		private const string Schema = "http://schemas.microsoft.com/cdo/configuration/";

		private class Config : IConfiguration { public ADODB.Fields Fields { get; } = new ADODB.Fields(); }

		private class Part : IBodyPart { public string Charset { get; set; } }

		public string From { get; set; }
		public string To { get; set; }
		public string Subject { get; set; }
		public string HTMLBody { get; set; }
		public IConfiguration Configuration { get; } = new Config();
		public IBodyPart BodyPart { get; } = new Part();
		public IBodyPart HTMLBodyPart { get; } = new Part();

		public void Send()
		{
			ADODB.Fields f = Configuration.Fields;
			object port = f[Schema + "smtpserverport"].Value;
			// The sendusing field is never read, so mail always goes out over SMTP, while CDO
			// writes it to a pickup folder under cdoSendUsingPickup.
			SmtpClient client = new SmtpClient(Convert.ToString(f[Schema + "smtpserver"].Value), port == null ? 25 : Convert.ToInt32(port));
			if (Equals(f[Schema + "smtpauthenticate"].Value, CdoProtocolsAuthentication.cdoBasic))
				client.Credentials = new NetworkCredential(Convert.ToString(f[Schema + "sendusername"].Value), Convert.ToString(f[Schema + "sendpassword"].Value));
			Encoding enc = Encoding.GetEncoding(HTMLBodyPart.Charset ?? BodyPart.Charset ?? "utf-8");
			using (MailMessage mail = new MailMessage(From, To, Subject, HTMLBody))
			{
				mail.IsBodyHtml = true;
				mail.BodyEncoding = enc;
				mail.SubjectEncoding = enc;
				client.Send(mail);
			}
		}
	}
}
