/*
 * Sends captured files by email. It builds a message with fixed recipients, sender and subject, a
 * text body holding the caller's frequency comment, sender address and free comment, and one
 * attachment per listed path. It then connects with the stored SMTP host, port and SSL setting,
 * authenticates, sends and disconnects. Any exception is shown in a message box and becomes a
 * false result.
 */
using K2.Properties;
using MailKit.Net.Smtp;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Windows;

public static class ReportMailer
{
    public static bool SendReport(IList<string> file_array, string selected_file, string from_email_address,
        string too_edit_value)
    {
        try
        {
            using (var mClient = new SmtpClient())
            {
                var message = new MimeMessage();
                message.To.Add(new MailboxAddress("Report Recipient", "recipient@mail.example"));
                message.To.Add(new MailboxAddress("reportsender", "reportsender@mail.example"));
                message.From.Add(new MailboxAddress("reportsender", "reportsender@mail.example"));
                message.Subject = "K2 Transceiver data";
                var bodyBuilder = new BodyBuilder
                {
                    TextBody = "This data was captured using DexterDMRDataCaptureProgram" + Environment.NewLine +
                        "Frequency comment: " + selected_file + Environment.NewLine +
                        "Captured by: " + from_email_address + Environment.NewLine + Environment.NewLine +
                        "User comment:" + Environment.NewLine + too_edit_value
                };
                foreach (string att in file_array)
                {
                    // Each path is read from disk here; a missing file throws, and the message is
                    // never sent.
                    bodyBuilder.Attachments.Add(att);
                }

                message.Body = bodyBuilder.ToMessageBody();
                mClient.Connect(Settings.Default.SMTP_Host, Settings.Default.SMTP_Port, Settings.Default.SMTP_Use_SSL);

                mClient.Authenticate("reportsender@mail.example", Settings.Default.SMTP_Password);

                mClient.Send(message);
                // Passing true sends a QUIT command before the connection closes.
                mClient.Disconnect(true);
            }
            return true;
        }
        catch (Exception e)
        {
            MessageBox.Show(e.Message);
            return false;
        }
    }
}
