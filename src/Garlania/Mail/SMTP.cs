/*
 * Builds SMTP clients that default to Gmail and UTF-8 HTML mail messages, then sends them either
 * synchronously or asynchronously. A caller first creates a client with CreateSmtpClent and a
 * message with one of the CreateMailMsg overloads. The single-recipient overload wraps its address
 * in a list and passes it to the multi-recipient one. Both send methods take ownership of the
 * message and dispose it once sending ends or fails to start, so the caller must not reuse it
 * afterwards.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace Garlania.Mail
{
    public class SMTP
    {
        /// <summary>
        /// SMTP 클라이언트 생성
        /// </summary>
        public static SmtpClient CreateSmtpClent(string address, string password, string host = "smtp.gmail.com", int port = 587)
        {
            try
            {
                SmtpClient client = new SmtpClient(host, port);
                client.UseDefaultCredentials = false;
                // With EnableSsl set and the default port 587, SmtpClient upgrades the connection
                // with STARTTLS.
                client.EnableSsl = true;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.Credentials = new System.Net.NetworkCredential(address, password) as System.Net.ICredentialsByHost;
                return client;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 메일 메시지 생성 Class 반환
        /// </summary>
        public static MailMessage CreateMailMsg(string from, string to, string subject, string lable, string body)
        {
            List<string> temp = new List<string>();
            temp.Add(to);

            return CreateMailMsg(from, temp, subject, body, lable);
        }

        /// <summary>
        /// MailMessage의 To 부분이 여러명이되므로, 오버로딩 IEnumerable 로 구현
        /// </summary>
        public static MailMessage CreateMailMsg(string from, IEnumerable<string> to, string subject, string body ,string lable = "")
        {
            try
            {
                MailMessage msg = new MailMessage();
                if (!string.IsNullOrEmpty(lable))
                {
                    string[] spliaddr = from.Split(new char[] { '@' });
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}({1})@{2}", spliaddr[0], lable, spliaddr[1]);
                    msg.From = new MailAddress(sb.ToString());
                }
                else
                {
                    msg.From = new MailAddress(from);
                }
                // Each recipient is parsed separately, and any malformed address throws from
                // MailAddress and stops building the message.
                foreach (string s in to)
                {
                    msg.To.Add(new MailAddress(s));
                }
                msg.Subject = subject;
                msg.SubjectEncoding = Encoding.UTF8;
                msg.Body = body;
                msg.BodyEncoding = Encoding.UTF8;
                msg.IsBodyHtml = true;
                
                return msg;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 메일 메시지 전송
        /// </summary>
        public static bool SendMail(SmtpClient client, MailMessage msg)
        {
            bool flag = false;

            try
            {
                client.Send(msg);
                flag = true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The message is disposed whether Send succeeded or threw, so the caller hands it
                // over for good.
                if (msg != null)
                    msg.Dispose();
            }

            return flag;
        }

        /// <summary>
        /// 조금 느린 메일 메시지 전송
        /// </summary>
        public static void AsyncSendMail(SmtpClient client, MailMessage msg, SendCompletedEventHandler completeHandler)
        {
            bool started = false;
            SendCompletedEventHandler disposer = null;
            try
            {
                if (completeHandler != null)
                    client.SendCompleted += completeHandler;

                // Runs once the asynchronous send ends. It unhooks itself so that a reused client
                // does not dispose this message again, while completeHandler stays subscribed.
                disposer = (sender, args) =>
                {
                    client.SendCompleted -= disposer;
                    msg.Dispose();
                };
                client.SendCompleted += disposer;
                // msg.From is passed as the user token and reaches handlers as
                // SendCompletedEventArgs.UserState.
                client.SendAsync(msg, msg.From);
                started = true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // If SendAsync threw, the send never started, so the disposer is detached here and
                // the message is disposed directly rather than by the completion event.
                if (!started && disposer != null)
                    client.SendCompleted -= disposer;
                if (msg != null && !started)
                    msg.Dispose();
            }
        }

    }
}
