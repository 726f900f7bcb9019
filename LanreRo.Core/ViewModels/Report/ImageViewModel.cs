/*
 * Holds one image address for display: Init stores the navigation argument in ImageUrl, whose
 * setter raises a change notification so anything bound to it picks up the new value.
 */
using LanreRo.Core.Session;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Messages;
using MvvmCross.Plugins.Messenger;
using LanreRo.Core.ViewModels.Home;
using LanreRo.Core.ViewModels.Common;

namespace LanreRo.Core.ViewModels.Report
{
    /// <summary>
    /// Image viewmodel.
    /// </summary>
    public class ImageViewModel : BaseViewModel
    {
        #region Fields.
        private string _imageUrl;
        #endregion

        /// <summary>
        /// Receives the url parameter when this view model is shown and routes it through the
        /// property so listeners are notified.
        /// </summary>
        public void Init(string url)
        {
            ImageUrl = url;
        }

        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }
    }
}
