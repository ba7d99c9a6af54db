// Stand-in for the ERP framework's mail, template and attachment helpers (SharedKernel.BLL.ExtensionMethods).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using RazorLight;

namespace SharedKernel.BLL
{
    public static class MailSettings
    {
        public static string Host { get; set; } = "localhost";
        public static int Port { get; set; } = 25;
        public static string From { get; set; } = "recruitment@localhost";
        public static bool EnableSsl { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static string PickupDirectory { get; set; }
    }

    public static class ExtensionMethods
    {
        private static readonly Lazy<RazorLightEngine> RazorEngine = new Lazy<RazorLightEngine>(() => new RazorLightEngineBuilder()
            .UseEmbeddedResourcesProject(typeof(ExtensionMethods))
            .SetOperatingAssembly(typeof(ExtensionMethods).Assembly)
            .UseMemoryCachingProvider()
            .Build());

        public static string RazorParse<T>(this string template, T model)
        {
            if (string.IsNullOrEmpty(template))
                return template;
            var key = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(template)));
            return RazorEngine.Value.CompileRenderStringAsync(key, template, model).GetAwaiter().GetResult();
        }

        public static bool IsValidEmailAddress(this string email)
        {
            return !string.IsNullOrWhiteSpace(email) && MailAddress.TryCreate(email.Trim(), out _);
        }

        public static bool SendMailWithEmbeddedImages(this string connectionString, List<MailAddress> to, MailAddress from, List<MailAddress> cc,
            List<Attachment> attachments, string subject, string body, string imagesFolder)
        {
            try
            {
                using var message = new MailMessage { From = from ?? new MailAddress(MailSettings.From), Subject = subject, IsBodyHtml = true };
                to?.ForEach(message.To.Add);
                cc?.ForEach(message.CC.Add);
                attachments?.ForEach(message.Attachments.Add);
                var images = new List<LinkedResource>();
                var html = Regex.Replace(body ?? string.Empty, "(src\\s*=\\s*[\"'])([^\"']+)([\"'])", m =>
                {
                    var path = string.IsNullOrEmpty(imagesFolder) ? null : StorageSettings.Resolve(imagesFolder, Path.GetFileName(m.Groups[2].Value));
                    if (path == null || !File.Exists(path))
                        return m.Value;
                    var image = new LinkedResource(path) { ContentId = Guid.NewGuid().ToString("N") };
                    images.Add(image);
                    return m.Groups[1].Value + "cid:" + image.ContentId + m.Groups[3].Value;
                });
                var view = AlternateView.CreateAlternateViewFromString(html, Encoding.UTF8, MediaTypeNames.Text.Html);
                images.ForEach(view.LinkedResources.Add);
                message.AlternateViews.Add(view);
                using var client = CreateSmtpClient();
                client.Send(message);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static SmtpClient CreateSmtpClient()
        {
            var client = new SmtpClient();
            if (!string.IsNullOrEmpty(MailSettings.PickupDirectory))
            {
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = Directory.CreateDirectory(MailSettings.PickupDirectory).FullName;
                return client;
            }
            client.Host = MailSettings.Host;
            client.Port = MailSettings.Port;
            client.EnableSsl = MailSettings.EnableSsl;
            if (!string.IsNullOrEmpty(MailSettings.UserName))
                client.Credentials = new NetworkCredential(MailSettings.UserName, MailSettings.Password);
            return client;
        }

        public static byte[] ReadAttachment(this string folder, int code, string codeFormat, string fileName)
        {
            return new LocalStorageManagement(folder).ReadFile(folder, code.ToString(codeFormat), fileName);
        }

        public static void SaveAttachement(this string folder, int code, string codeFormat, byte[] content, string fileName)
        {
            using var stream = new MemoryStream(content);
            new LocalStorageManagement(folder).CreateFile(folder, code.ToString(codeFormat), fileName, stream);
        }

        public static void SaveAttachement(this string folder, int code, string codeFormat, Dictionary<string, byte[]> files)
        {
            foreach (var file in files)
            {
                if (file.Value != null)
                    folder.SaveAttachement(code, codeFormat, file.Value, file.Key);
            }
        }

        public static void RemoveAttachment(this string folder, int code, string codeFormat, string fileName)
        {
            new LocalStorageManagement(folder).DeleteFile(folder, code.ToString(codeFormat), fileName);
        }
    }
}
