/*
 * Base Xamarin.Forms page that serves a ContentPageBaseViewModel bound as its BindingContext. It
 * subscribes to the view model's NotifingAsync and CheckPermissionAsync events, so the view model
 * can show alerts and check device permissions through this page. A subclass must call
 * WireViewModelEvents after InitializeComponent has set the binding context. OnAppearing then runs
 * the view model's loading routine and hands any exception back to the view model.
 */
using System;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;

namespace Pelrimex.AppComm
{
    public class ContentPageBase : ContentPage
    {
        protected ContentPageBaseViewModel ViewModel;
        private PermissionCheck permissionCheck;

        public ContentPageBase()
            : base()
        {
            this.permissionCheck = new PermissionCheck();
        }

        /// <summary>
        /// Throws InvalidOperationException when BindingContext is not a ContentPageBaseViewModel,
        /// so it must run after the binding context is set and before the page first appears,
        /// because HandleLoadingAsync reads ViewModel.
        /// </summary>
        public void WireViewModelEvents()
        {
            if (!(this.BindingContext is ContentPageBaseViewModel))
            {
                throw new InvalidOperationException(@"BindingContext uninitialized. Invoke InitializeComponent() first.");
            }

            this.ViewModel = this.BindingContext as ContentPageBaseViewModel;

            if (this.ViewModel == null)
            {
                throw new ArgumentNullException(@"ViewModel");
            }

            this.permissionCheck = new PermissionCheck();
            this.ViewModel.NotifingAsync += this.NotifingAsync;
            this.ViewModel.CheckPermissionAsync += this.CheckPermissionAsync;
        }

        protected override async void OnAppearing()
        {
            await this.HandleLoadingAsync();
        }

        public async Task PopBack(object sender, CompletedArgs finishingArgs)
        {
            await Navigation.PopAsync(true);
        }

        /// <summary>
        /// With Ok but not Cancel set, it shows an OK-only alert and returns null. With both set,
        /// it shows OK/Cancel and returns true for OK or false for Cancel. Any other flag
        /// combination shows nothing and returns null. A null Title falls back to the caption for
        /// the message type.
        /// </summary>
        public async Task<bool?> NotifingAsync(object sender, NotificationEventArgs e)
        {
            bool? notificationResult = null;
            var caption = e.Title ?? ContentPageBase.MessageTypeToTextResource(e.MessageType);

            if (!e.NotificationFeedback.HasFlag(NotificationFeedback.Cancel) && e.NotificationFeedback.HasFlag(NotificationFeedback.Ok))
            {
                await this.DisplayAlert(caption, e.Message, TextResource.RES_OK);
            }
            else if (e.NotificationFeedback.HasFlag(NotificationFeedback.Cancel) && e.NotificationFeedback.HasFlag(NotificationFeedback.Ok))
            {
                notificationResult = await this.DisplayAlert(caption, e.Message, TextResource.RES_OK, TextResource.RES_Cancel);
            }

            return notificationResult;
        }

        private async Task<PermissionStatus> CheckPermissionAsync(object sender, PermissionEventArgs e)
        {
            var permissionStatus = await this.permissionCheck.GetStatus(e.Permission, e.RequestPermission);

            // Any status other than Granted, including a refused request, raises an error alert
            // naming the permission; the status is still returned so the view model decides how to
            // continue.
            if (permissionStatus != PermissionStatus.Granted)
            {
                var accessIsRequiredText = this.permissionCheck.GetAccessIsRequiredText(e.Permission);
                await this.NotifingAsync(this, new NotificationEventArgs(MessageType.Error, accessIsRequiredText));
            }

            return permissionStatus;
        }

        protected async Task HandleLoadingAsync()
        {
            try
            {
                await this.ViewModel.HandleLoadingAsync();
            }
            catch (Exception exception)
            {
                // Loading failures go back to the view model instead of escaping the async void
                // OnAppearing.
                await this.ViewModel.HandleException(exception, false);
            }
        }

        private static string MessageTypeToTextResource(MessageType messageType)
        {
            switch (messageType)
            {
                case MessageType.Info:
                    return TextResource.RES_Info;
                case MessageType.Warning:
                    return TextResource.RES_Warning;
                case MessageType.Error:
                    return TextResource.RES_Error;
                case MessageType.Question:
                    return TextResource.RES_Question;
                default:
                    return TextResource.RES_Unknown;
            }
        }
    }
}
