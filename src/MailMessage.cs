namespace PDFToEXEConverter
{
    public static class MailMessage
    {
        public static void SendEmailMessage(string attachment, string from, string to, string body, string subject)
        {
        }
    }
}
