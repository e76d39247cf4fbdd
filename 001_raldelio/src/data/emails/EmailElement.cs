/*
 * Gives mail messages a type of their own in this namespace; it adds nothing to MailMessage beyond
 * a parameterless constructor.
 */
using System.Net.Mail;

namespace raldelio.data.emails
{
    public class EmailElement : MailMessage
    {
        public EmailElement()
        {
        }
    }
}
