// Stand-in for the SMTP server that ReportMailer sends support requests to (smtp.gmail.com by default), so
// View > Support Request ends in a delivered message. It listens on 127.0.0.1:2525 (or the port given as the
// first argument) without TLS, accepts any login and writes each message as received (the MIME text: body and
// base64 attachments) to a .eml file in the folder given as the second argument (default: K2-mail in the temp
// folder). Loopback only.
using System;
using System.Buffers;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;

static class MailServer
{
	static string folder;
	static int count;

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
		folder = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "K2-mail"));
		Directory.CreateDirectory(folder);
		ISmtpServerOptions options = new SmtpServerOptionsBuilder()
			.ServerName("localhost")
			.Endpoint(endpoint => endpoint.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).AllowUnsecureAuthentication(true))
			.Build();
		ServiceProvider services = new ServiceProvider();
		services.Add(new DelegatingUserAuthenticator((user, password) => true));
		services.Add(new Store());
		Console.WriteLine("Mail server stand-in listening on 127.0.0.1:" + port + ", writing messages to " + folder);
		new SmtpServer.SmtpServer(options, services).StartAsync(CancellationToken.None).Wait();
	}

	sealed class Store : MessageStore
	{
		public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
			ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
		{
			string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Interlocked.Increment(ref count) + ".eml");
			File.WriteAllBytes(path, buffer.ToArray());
			Console.WriteLine("message written to " + path);
			return Task.FromResult(SmtpResponse.Ok);
		}
	}
}
