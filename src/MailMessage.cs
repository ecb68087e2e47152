/*
 * Sends one e-mail, with an optional file attached, through the configured SMTP settings. Any
 * failure is reported as a translated error message instead of being thrown to the caller.
 */
using System;
using System.IO;
using System.Net.Mail;

namespace PDFToEXEConverter
{
    public static class MailMessage
    {
        // The SMTP host and port come from <system.net><mailSettings> of the program's .exe.config.
        public static void SendEmailMessage(string attachment, string from, string to, string body, string subject)
        {
            try
            {
                // Disposing the message also releases the attachment's file.
                using (System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage(from, to, subject, body))
                using (SmtpClient client = new SmtpClient())
                {
                    // A null, empty or missing attachment path sends the mail without an
                    // attachment.
                    if (File.Exists(attachment))
                    {
                        msg.Attachments.Add(new Attachment(attachment));
                    }
                    client.Send(msg);
                }
            }
            catch (Exception ex)
            {
                Module.ShowError(TranslateHelper.Translate("Error could not send E-mail") + " : " + ex.Message);
            }
        }
    }
}
