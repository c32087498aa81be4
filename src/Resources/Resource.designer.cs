namespace Hermes.Android.Google.Offline
{
    public class Resource
    {
        public enum Id { announcementContent, emailButton, xdaButton, amazonButton }

        public enum Layout { AnnouncementLayout }

        public enum String { AppName, announcement_content, email_subject, email_body, pick_email_client }
    }
}
