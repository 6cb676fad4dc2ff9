/*
 * Sends one plain-text message through an SMTP host, returning false on any exception and leaving
 * its message in LastError for the caller to read after Send.
 */
using System;

using System.Net.Mail;

class SendMailNet
{
    private string sLastError = "";
    
    public SendMailNet()
    {
    }
    
    public String LastError
    {
        get
        {
            return this.sLastError;
        }
        set
        {
            this.sLastError = value;
        }
    }
    
    public bool Send(String host, String from, String recipients, String subject, String body, String username, String password)
    {
        // Cleared first so LastError only describes the latest call.
        this.sLastError  = "";
        
        SmtpClient client = new SmtpClient();

        try
        {

            client.Host = host;

            // A null username becomes empty so Trim cannot throw, and a blank or whitespace-only
            // username sends without credentials.
            if(String.IsNullOrEmpty(username))
                username  = "";

            username  = username.Trim();

            if (username.Length > 0)
                client.Credentials = new System.Net.NetworkCredential(username, password);

            client.Send(from, recipients, subject, body);

            client.Dispose();
            client = null;
        
            return true;
        }
        catch (Exception ex)
        {
           this.sLastError = ex.Message;
           
           client.Dispose();
           client = null;
           return false;
        }
    }
    
   
}
