/*
 * Shows one image full screen. After the layout is inflated, the image at the view-model's URL is
 * loaded into the async image view, with a bundled placeholder shown while it loads and a bundled
 * error image if loading fails.
 */
using Android.App;
using Android.OS;
using FFImageLoading;
using FFImageLoading.Views;
using FFImageLoading.Work;
using LanreRo.Core.ViewModels.Report;
using LanreRo.Droid.Views.Common;

namespace LanreRo.Droid.Views.Report
{
    [Activity(Label = "")]
    public class ImageView : BaseActivity<ImageViewModel>
    {
        private ImageViewAsync _imgFullScreen;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.media_image_fullscreen_view);

            GetRefs();

            var imageUrl = ViewModel.ImageUrl;
            // Failed loads are retried up to three times, 200 ms apart, before the error image
            // stays. GetRefs must run first so the target view is already set.
            ImageService.Instance.LoadUrl(imageUrl).LoadingPlaceholder("Images/ic_placeholder.png", ImageSource.CompiledResource).ErrorPlaceholder("Images/ic_error.png", ImageSource.CompiledResource).Retry(3, 200).Into(_imgFullScreen);

        }

        private void GetRefs()
        {
            _imgFullScreen = FindViewById<ImageViewAsync>(Resource.Id.imgFullScreen);
        }
        
    }
}
