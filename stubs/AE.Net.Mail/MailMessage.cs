// Stand-in for AE.Net.Mail (a mail message library), which no registry serves here.
// Only the members the program calls: a message with addresses, a text body and attachments that
// Save writes out as an RFC 2822 / MIME text (base64 parts), ready to hand to a mail service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;

namespace AE.Net.Mail
{
    public class Attachment
    {
        public Attachment(byte[] data, string contentType, string name, bool isAttachment)
        {
            Data = data;
            ContentType = contentType;
            Filename = name;
            IsAttachment = isAttachment;
        }

        public byte[] Data { get; }
        public string ContentType { get; }
        public string Filename { get; }
        public bool IsAttachment { get; }
    }

    public class MailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public MailAddress From { get; set; }
        public ICollection<MailAddress> To { get; } = new List<MailAddress>();
        public ICollection<MailAddress> ReplyTo { get; } = new List<MailAddress>();
        public ICollection<Attachment> Attachments { get; } = new List<Attachment>();
        public DateTime Date { get; set; } = DateTime.Now;

        public void Save(TextWriter txt)
        {
            txt.Write("Date: " + Date.ToString("ddd, d MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture)
                + Date.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", "") + "\r\n");
            if (From != null)
                txt.Write("From: " + Address(From) + "\r\n");
            if (To.Count > 0)
                txt.Write("To: " + string.Join(", ", To.Select(Address)) + "\r\n");
            if (ReplyTo.Count > 0)
                txt.Write("Reply-To: " + string.Join(", ", ReplyTo.Select(Address)) + "\r\n");
            txt.Write("Subject: " + HeaderText(Subject ?? string.Empty) + "\r\n");
            txt.Write("MIME-Version: 1.0\r\n");

            if (Attachments.Count == 0)
            {
                WriteTextPart(txt);
                return;
            }

            string boundary = "--boundary_" + Guid.NewGuid().ToString("N");
            txt.Write("Content-Type: multipart/mixed; boundary=\"" + boundary + "\"\r\n\r\n");
            txt.Write("--" + boundary + "\r\n");
            WriteTextPart(txt);
            foreach (Attachment a in Attachments)
            {
                txt.Write("\r\n--" + boundary + "\r\n");
                txt.Write("Content-Type: " + (a.ContentType ?? "application/octet-stream") + "; name=\"" + HeaderText(a.Filename ?? string.Empty) + "\"\r\n");
                txt.Write("Content-Transfer-Encoding: base64\r\n");
                txt.Write("Content-Disposition: " + (a.IsAttachment ? "attachment" : "inline") + "; filename=\"" + HeaderText(a.Filename ?? string.Empty) + "\"\r\n\r\n");
                WriteBase64(txt, a.Data ?? Array.Empty<byte>());
            }
            txt.Write("\r\n--" + boundary + "--\r\n");
        }

        private void WriteTextPart(TextWriter txt)
        {
            txt.Write("Content-Type: text/plain; charset=utf-8\r\n");
            txt.Write("Content-Transfer-Encoding: base64\r\n\r\n");
            WriteBase64(txt, Encoding.UTF8.GetBytes(Body ?? string.Empty));
        }

        private static void WriteBase64(TextWriter txt, byte[] data)
        {
            string s = Convert.ToBase64String(data);
            for (int i = 0; i < s.Length; i += 76)
                txt.Write(s.Substring(i, Math.Min(76, s.Length - i)) + "\r\n");
        }

        private static string Address(MailAddress a)
        {
            return string.IsNullOrEmpty(a.DisplayName) ? a.Address : HeaderText(a.DisplayName) + " <" + a.Address + ">";
        }

        /// <summary>Non-ASCII header text goes as an RFC 2047 encoded word.</summary>
        private static string HeaderText(string s)
        {
            return s.All(c => c >= ' ' && c < 127) ? s : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s)) + "?=";
        }
    }
}
