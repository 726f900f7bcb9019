/*
 * Builds a vertical strip of media views from a list of MediaDto items and picks one kind of view
 * for each item by its Type. Images and thumbnails get an async image view, videos and GIFs get a
 * VideoView with playback controls, and YouTube entries get a WebView that hosts an embed iframe.
 * Views are added in list order, so the on-screen order matches the list. Image taps are published
 * as ImageClickedMessage through the resolved messenger, and whatever subscribes decides the
 * response.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Work;
using LanreRo.Core.Messages;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Utilities;
using MvvmCross.Droid.Views;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.Business;

namespace LanreRo.Droid.Controls
{
    public class MediaControl : LinearLayout
    {
        /// <summary>
        /// The constructor replaces this empty list with the caller's list reference, so iteration
        /// runs over the caller's list itself.
        /// </summary>
        readonly List<MediaDto> _medias = new List<MediaDto>();
        FFImageLoading.Views.ImageViewAsync _image;
        int displayWidth;
        int displayHeight;
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(Calnetro.Core.Constants.Instance.GeneralNamespace, Calnetro.Core.Constants.Instance.ResourceFileName);

        public MediaControl(Context context, List<MediaDto> medias) : base(context)
        {
            _medias = medias;
            Orientation = Orientation.Vertical;
            // Margins here and in the child layouts are raw pixel values, not dp, so the spacing
            // looks different at different screen densities.
            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            {
                RightMargin = 30,
                LeftMargin = 30,
            };
            Focusable = true;
            FocusableInTouchMode = true;

            foreach (var media in _medias)
            {
                // Images and thumbnails share one path, and the continue at its end skips the
                // remaining type checks for that item.
                if (media.Type == MediaType.Image || media.Type == MediaType.Thumbnail)
                {
                    var image = new FFImageLoading.Views.ImageViewAsync(context)
                    {
                        Id = Resource.Id.imgMedia,
                        LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 500)
                        {
                            Gravity = GravityFlags.CenterHorizontal,
                            BottomMargin = 10
                        },
                        ScaleToFit = true,

                    };
                    image.SetAdjustViewBounds(true);
                    image.SetScaleType(ImageView.ScaleType.FitCenter);
                    // Loads asynchronously. The bundled placeholder shows until the download
                    // finishes, and a failed load is retried up to 3 times 200 ms apart before the
                    // error image takes its place.
                    ImageService.Instance.LoadUrl(media.Url)
                        .LoadingPlaceholder("Images/ic_placeholder.png", ImageSource.CompiledResource)
                        .ErrorPlaceholder("Images/ic_error.png", ImageSource.CompiledResource).Retry(3, 200)
                        .Into(image);
                    this.AddView(image);
                    // The lambda captures this iteration's media, so each image reports its own
                    // DTO when tapped.
                    image.Click += (object sender, System.EventArgs e) => {
                        Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<IMvxMessenger>().Publish(new ImageClickedMessage(this, media));

                    };
                    continue;
                }

                if (media.Type == MediaType.Video || media.Type == MediaType.GIF)
                {
                    // Videos are 500 px tall and GIFs 200 px tall, both full width.
                    var video = new VideoView(context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, media.Type == MediaType.Video ? 500 : 200)
                        {
                            Gravity = GravityFlags.CenterHorizontal,
                            BottomMargin = 10
                        }
                    };
                    // A tap only starts playback; pausing and seeking go through the attached
                    // MediaController.
                    video.Click += (object sender, System.EventArgs e) =>
                    {
                        video.Start();
                    };
                    MediaController mediaController = new MediaController(context, true);
                    mediaController.SetAnchorView(video);
                    mediaController.SetMediaPlayer(video);
                    this.AddView(video);
                    // Once the source is prepared, the controls appear for 3000 ms, so the user
                    // sees them without tapping first.
                    video.Prepared += (object sender, System.EventArgs e) =>
                    {
                        mediaController.Show(3000);
                    };
                    // The Prepared handler is attached before SetVideoURI, so it is already in
                    // place when preparation completes.
                    Uri uri = Uri.Parse(media.Url);
                    video.SetVideoURI(uri);
                    video.SetMediaController(mediaController);
                }

                if (media.Type == MediaType.Youtube)
                {
                    DisplayMetrics displayMetrics = context.Resources.DisplayMetrics;
                    displayWidth = ConvertPixelsToDp(displayMetrics.WidthPixels) + 200;
                    displayHeight = ConvertPixelsToDp(displayMetrics.HeightPixels) / 2;
                    var embedUrl = "https://www.youtube.com/embed/" + media.Url;
                    // The words videoWidth, videoHeight and strUrl are placeholders that the
                    // Replace chain below swaps out as plain text.
                    string html = "<html><body><iframe width=\"videoWidth\" height=\"videoHeight\" src=\"strUrl\"></iframe></body></html>";
                    WebView webView = new WebView(this.Context);
                    webView.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
                    {
                        Gravity = GravityFlags.CenterHorizontal,
                    };
                    webView.SetFitsSystemWindows(true);
                    webView.DrawingCacheQuality = DrawingCacheQuality.Auto;
                    webView.HorizontalScrollBarEnabled = false;
                    webView.VerticalScrollBarEnabled = false;
                    this.AddView(webView);

                    WebSettings webViewSettings = webView.Settings;
                    // JavaScript and DOM storage are enabled because the embedded YouTube player
                    // runs as script inside the iframe.
                    webViewSettings.JavaScriptEnabled = true;
                    webViewSettings.UseWideViewPort = true;
                    webViewSettings.LoadWithOverviewMode = true;
                    webViewSettings.JavaScriptCanOpenWindowsAutomatically = true;
                    webViewSettings.DomStorageEnabled = true;
                    webViewSettings.SetRenderPriority(WebSettings.RenderPriority.High);
                    webViewSettings.BuiltInZoomControls = false;
                    webViewSettings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
                    webViewSettings.JavaScriptCanOpenWindowsAutomatically = true;
                    webView.SetWebChromeClient(new WebChromeClient());
                    webViewSettings.AllowFileAccess = true;
                    webViewSettings.SetPluginState(WebSettings.PluginState.On);
                    // The result is an iframe 100% wide and 600 px tall that points at the embed
                    // URL.
                    var source = html.Replace("videoWidth", "100%").Replace("videoHeight", "600").Replace("strUrl", embedUrl);
                    // With a null base URL the HTML is loaded as inline data, and the iframe's
                    // absolute https src is still fetched remotely.
                    webView.LoadDataWithBaseURL(null, source, "text/html", "UTF-8", null);

                }






            }
        }

        /// <summary>
        /// Divides pixels by the screen density and truncates to whole dp; for example, 1080 px at
        /// density 3.0 gives 360.
        /// </summary>
        int ConvertPixelsToDp(float pixelValue)
        {
            return (int)(pixelValue / Resources.DisplayMetrics.Density);
        }
    }
}
