using System;

// Plays the calling program: HOST FROM TO SUBJECT BODY [USER PASSWORD], one Send, then its outcome.
SendMailNet mail = new SendMailNet();
bool sent = mail.Send(args[0], args[1], args[2], args[3], args[4],
    args.Length > 5 ? args[5] : null, args.Length > 6 ? args[6] : null);
Console.WriteLine(sent ? "sent" : mail.LastError);
