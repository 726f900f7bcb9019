/*
 * The button runs Tag as a thread-pool task, so the location lookup runs off the UI thread while a
 * busy message is published for the progress display. On success the busy state is cleared, and
 * the field's value is written and reported on the UI thread through
 * ReportFieldDateControl.Changed. Any failure is turned into a GeoLocationException and handed to
 * ExceptionHandler. Update only redraws the label and the stored text.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;
using LanreRo.Core.Location;
using LanreRo.Core.Report.Contract.Dto;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;

namespace LanreRo.Droid.Controls
{
    /// <summary>
    /// A GPS tag field: a tap on the button takes the device position ("latitude,longitude") as the field's value;
    /// without a position the user sees error_GPS.
    /// </summary>
    public class GpsTagControl : ReportFieldControl
    {
        ReportFieldDto _field;
        readonly TextView _label;
        readonly TextView _position;

        public GpsTagControl(Context context, ReportFieldDto field) : base(context)
        {
            Orientation = Orientation.Vertical;
            AddView(_label = new TextView(context));
            AddView(_position = new TextView(context) { Id = Resource.Id.txtFieldGpsTag });
            var button = new Button(context) { Id = Resource.Id.btnFieldGpsTag, Text = "Tag location" };
            button.Click += (s, e) => Task.Run(Tag);
            AddView(button);
            Update(field);
        }

        async Task Tag()
        {
            // The field is captured first, so an Update that swaps _field during the lookup does
            // not send the result to a different field.
            var field = _field;
            var messenger = Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<IMvxMessenger>();
            var text = new MvxLanguageBinder(Calnetro.Core.Constants.Instance.GeneralNamespace, Calnetro.Core.Constants.Instance.ResourceFileName);
            // Publishes an active BackgroundActivityMessage whose text is the localized
            // "msgLoading" resource.
            messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = text.GetText("msgLoading") });
            try
            {
                // A null position becomes a GeoLocationException, so it takes the same error path
                // as a failed lookup.
                var position = await Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<ILocationService>().GetLocation() ?? throw new GeoLocationException();
                messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
                ((Activity)Context).RunOnUiThread(() =>
                {
                    // The invariant culture keeps the decimal point a dot, so the comma only
                    // separates the two numbers; 51.5 and -0.12 give "51.5,-0.12".
                    field.Value = string.Format(CultureInfo.InvariantCulture, "{0},{1}", position.Latitude, position.Longitude);
                    ReportFieldDateControl.Changed(this, field);
                });
            }
            catch (Exception ex)
            {
                // Any other exception keeps only its message.
                ExceptionHandler.HandleException(ex as GeoLocationException ?? new GeoLocationException(ex.Message));
            }
        }

        public override void Update(ReportFieldDto field)
        {
            _field = field;
            ReportFieldDateControl.Show(this, _label, field);
            _position.Text = field.Value;
        }
    }
}
