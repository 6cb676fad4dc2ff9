/*
 * Runs an SMTP server inside the test process that records each accepted message, then drives
 * SendMailNet against it. The tests check recipients, headers, sign-in and the error state. The
 * static mail list is shared by all tests, and each test reads its result with Last right after
 * its own Send.
 */
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Mail;
using SmtpServer.Protocol;
using SmtpServer.Storage;
using Xunit;

// The only class that uses port 25: its tests run one after another against one server.
public class SendMailNetTests
{
    record Mail(string User, string From, string To, string Text);

    static readonly List<Mail> Mails = new List<Mail>();

    class Store : MessageStore
    {
        public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
            ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
        {
            // User is null when the session did not sign in. Recipients are joined with commas, so
            // a multi-address Send compares as one string.
            Mails.Add(new Mail(context.Authentication.User, transaction.From.AsAddress(),
                string.Join(",", transaction.To.Select(to => to.AsAddress())), Encoding.ASCII.GetString(buffer)));
            return Task.FromResult(SmtpResponse.Ok);
        }
    }

    class Authenticator : IUserAuthenticator
    {
        /// <summary>
        /// Only the user name and password written here are accepted.
        /// </summary>
        public Task<bool> AuthenticateAsync(ISessionContext context, string user, string password,
            CancellationToken cancellationToken) => Task.FromResult(user == "mailer" && password == "secret");
    }

    const string Host = "127.0.0.1", From = "from@example.com";

    static SendMailNetTests()
    {
        // AllowUnsecureAuthentication lets the client sign in over the plain connection without
        // TLS.
        var options = new SmtpServerOptionsBuilder()
            .Endpoint(endpoint => endpoint.Port(25).AllowUnsecureAuthentication(true)).Build();
        var services = new SmtpServer.ComponentModel.ServiceProvider();
        services.Add(new Store());
        services.Add(new Authenticator());
        // StartAsync is not awaited: the static constructor runs once, before the first test, and
        // leaves the server listening for the rest of the class.
        _ = new SmtpServer.SmtpServer(options, services).StartAsync(CancellationToken.None);
    }

    [Fact]
    public void MailArrivesWithFromToSubjectAndBody()
    {
        var mail = new SendMailNet();
        Assert.True(mail.Send(Host, From, "a@example.com,b@example.com", "Greeting", "Hello there", null, null));
        Assert.Equal("", mail.LastError);
        Mail got = Mails.Last();
        Assert.Equal(From, got.From);
        Assert.Equal("a@example.com,b@example.com", got.To);
        Assert.Contains("Subject: Greeting", got.Text);
        Assert.Contains("Hello there", got.Text);
    }

    [Fact]
    public void SignsInOnlyWhenAUserNameIsGiven()
    {
        var mail = new SendMailNet();
        Assert.True(mail.Send(Host, From, "a@example.com", "s", "b", "mailer", "secret"));
        Assert.Equal("mailer", Mails.Last().User);
        // A user name of only spaces counts as none, so no sign-in happens and User stays null.
        Assert.True(mail.Send(Host, From, "a@example.com", "s", "b", "   ", "secret"));
        Assert.Null(Mails.Last().User);
    }

    [Fact]
    public void FailureReturnsFalseWithLastErrorUntilTheNextSuccess()
    {
        var mail = new SendMailNet();
        // An empty host makes Send fail, and the success that follows clears LastError back to
        // empty.
        Assert.False(mail.Send("", From, "a@example.com", "s", "b", null, null));
        Assert.NotEqual("", mail.LastError);
        Assert.True(mail.Send(Host, From, "a@example.com", "s", "b", null, null));
        Assert.Equal("", mail.LastError);
    }
}
