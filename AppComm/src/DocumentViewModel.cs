/*
 * Wraps one DocumentInfo as a list item. It adds a localized public or private label, a per-item
 * download status text, and the commands the owning list passes in. Open and delete are fixed at
 * construction, while acknowledge is assigned afterwards through its public setter.
 */
using Pelrimex.AppComm.Common.Localization;
using Pelrimex.AppComm.Core.DocumentWebClient;
using SkiaSharp;
using Xamarin.Forms;
using ItemViewModel = Pelrimex.AppComm.ItemViewModel<Pelrimex.AppComm.Core.DocumentWebClient.DocumentInfo>;

namespace Pelrimex.AppComm
{
    public class DocumentViewModel : ItemViewModel
    {
        private string downloadingFileStatusText;

        public string TypeAsString => Model.IsPublic ? TextResource.RES_Public : TextResource.RES_Private;

        public string DownloadingFileStatusText
        {
            get => downloadingFileStatusText;
            set => SetProperty(ref downloadingFileStatusText, value);
        }

        public Command OpenCommand { get; private set; }

        public Command DeleteCommand { get; private set; }

        public Command AcknowledgeCommand { get; set; }

        public DocumentViewModel(DocumentInfo model, Command openCommand, Command deleteCommand) : base(model)
        {
            OpenCommand = openCommand;
            DeleteCommand = deleteCommand;
            // Starts as a single space, the same value the list view model writes back after each
            // cache read or download.
            DownloadingFileStatusText = " ";
        }
    }
}
