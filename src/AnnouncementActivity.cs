/*
 * Shows a static announcement screen whose text comes from an HTML string resource, plus three
 * buttons that hand off to other apps through intents. OnCreate inflates the layout, looks up the
 * views, fills the text and then wires each button's Click handler. Two buttons open store
 * listings built from this app's package name, and the third opens a chooser for an email with a
 * prefilled subject, body and recipient.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Java.Lang;
using Android.Net;
using Android.Text;
using Android.Support.V7.App;
using Uri = Android.Net.Uri;

namespace Hermes.Android.Google.Offline
{
    [Activity(Label = "@string/AppName")]
    public class AnnouncementActivity : AppCompatActivity
    {
        private TextView announcementContentView;
        private Button emailButton;
        private Button xdaButton;
        private Button amazonButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AnnouncementLayout);

            announcementContentView = FindViewById<TextView>(Resource.Id.announcementContent);
            emailButton = FindViewById<Button>(Resource.Id.emailButton);
            xdaButton = FindViewById<Button>(Resource.Id.xdaButton);
            amazonButton = FindViewById<Button>(Resource.Id.amazonButton);

            // PopulateViews reads announcementContentView, so it must run after the FindViewById
            // lookups above.
            PopulateViews();

            emailButton.Click += OnEmailButtonClick;
            xdaButton.Click += OnXdaButtonClick;
            amazonButton.Click += OnAmazonButtonClick;
        }

        private void PopulateViews()
        {
            // FromHtml parses the markup, but ToString then keeps only the plain text, so links
            // and styling from the HTML are dropped.
            ISpanned announcementSpan = Html.FromHtml(this.GetString(Resource.String.announcement_content));
            announcementContentView.Text = announcementSpan.ToString();
        }

        private void OnAmazonButtonClick(object sender, EventArgs e)
        {
            LaunchAmazonStoreAppDetailsPage();
        }

        private void LaunchAmazonStoreAppDetailsPage()
        {
            string packageName = PackageName;
            // The store app's custom URI scheme is tried first. If no installed activity handles
            // it, StartActivity throws ActivityNotFoundException and the catch falls back to the
            // equivalent web page, which a browser can open.
            try
            {
                Uri amazonUri = Uri.Parse("amzn://apps/android?p=" + packageName);
                Intent intent = new Intent(Intent.ActionView, amazonUri);
                StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                Uri amazonUri = Uri.Parse("http://www.amazon.com/gp/mas/dl/android?p=" + packageName);
                Intent intent = new Intent(Intent.ActionView, amazonUri);
                StartActivity(intent);
            }
        }

        private void OnXdaButtonClick(object sender, EventArgs e)
        {
            LaunchXdaStoreAppDetailsPage();
        }

        private void LaunchXdaStoreAppDetailsPage()
        {
            string packageName = PackageName;
            // Unlike the other store handler there is no fallback, so if nothing can view this
            // https URI, StartActivity throws.
            Uri xdaUri = Uri.Parse("https://labs.xda-developers.com/store/app/" + packageName);
            Intent intent = new Intent(Intent.ActionView, xdaUri);
            StartActivity(intent);
        }

        private void OnEmailButtonClick(object sender, EventArgs e)
        {
            // ActionSend with type text/plain lets any share-capable app respond, not only mail
            // clients, and CreateChooser makes the user pick one each time.
            Intent emailIntent = new Intent(Intent.ActionSend);

            string subject = this.GetString(Resource.String.email_subject);
            string body = this.GetString(Resource.String.email_body);

            emailIntent.PutExtra(Intent.ExtraSubject, subject);
            emailIntent.PutExtra(Intent.ExtraText, body);
            // ExtraEmail must be a string array, even for a single recipient.
            emailIntent.PutExtra(Intent.ExtraEmail, new string[] { "developer@mail.example" });
            emailIntent.SetType("text/plain");

            string title = this.GetString(Resource.String.pick_email_client);
            StartActivity(Intent.CreateChooser(emailIntent, title));
        }
    }
}
