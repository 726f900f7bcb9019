/*
 * A phone-verification form for a report field, stacked in three parts of which one is shown at a
 * time: phone entry, code entry and a result label. Sending generates a code locally and sends it
 * to the entered number through the report delegate on a background task. It then switches to the
 * code panel and starts a one-second timer that counts down from 30. A matching code writes the
 * phone number and code into the field DTO. Otherwise the first countdown enables one resend, and
 * the second countdown ends in a not-verified result.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Utilities;
using MvvmCross.Droid.Views;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.Business;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Messages;
using Calnetro.Core.Resource;

namespace LanreRo.Droid.Controls
{
    public class OtpControl : ReportFieldControl
    {
        private LinearLayout _llSendOtp;
        private LinearLayout _llVerifyOtp;
        private TextView _lblPhone;
        private TextView _lblVerifyMsg;
        private TextView _lblOtpTimer;
        private TextView _lblSucess;
        private EditText _txtPhone;
        private EditText _txtVerificationCode;
        private Button _btnGenerateOtp;
        private Button _btnVerifyOtp;
        private Button _btnResend;
        /// <summary>
        /// Seconds left in the current countdown. It is decremented on the timer thread and reset
        /// to 30 when a countdown ends.
        /// </summary>
        int _countSeconds;
        /// <summary>
        /// Made by Helper.GenerateOtp on send and compared as text with what the user types. Resend
        /// sends this same value again.
        /// </summary>
        string otp;
        string phoneNumber;
        /// <summary>
        /// Created on the first successful send; the verify and resend handlers both use this
        /// instance.
        /// </summary>
        System.Timers.Timer _timer;
        /// <summary>
        /// The report field this control fills; its IsVerified and Value are written when
        /// verification succeeds or the final countdown runs out.
        /// </summary>
        readonly ReportFieldDto _field;

        /// <summary>
        /// These services are resolved anew on every access rather than cached.
        /// </summary>
        ICalnetroPrompt Prompt => Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<ICalnetroPrompt>();
        IMvxMessenger Messenger => Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<IMvxMessenger>();
        IReportDelegate ReportDelegate => Calnetro.Core.Core.Resolver.CurrentResolver.Resolve<IReportDelegate>();

        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(Calnetro.Core.Constants.Instance.GeneralNamespace, Calnetro.Core.Constants.Instance.ResourceFileName);
        /// <summary>
        /// Counts countdowns. It is 1 during the first, rises to 2 when the first runs out, and at
        /// 2 the next run-out becomes final.
        /// </summary>
        int timerCount = 1;
        public OtpControl(Context context, ReportFieldDto field)
            : base(context)
        {
            _field = field;
            Orientation = Orientation.Vertical;
            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            {
                Gravity = GravityFlags.Center,
                TopMargin = 20
            };

            _llSendOtp = new LinearLayout(context);
            _llSendOtp.Orientation = Orientation.Vertical;
            _llSendOtp.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            {
                RightMargin = 30,
                LeftMargin = 30,
            };
            // Several labels share this one params object, so changing it changes the layout of
            // all of them.
            var margins = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            margins.SetMargins(0, 0, 0, 10);
            _lblPhone = new TextView(context)
            {
                Text = TextSource.GetText("msgEnterPhonenumber"),
                TextSize = Helper.IsTabletDevice() ? 20 : 16,
                LayoutParameters = margins
            };
            _lblPhone.SetTextColor(Resources.GetColor(Resource.Color.input_field_label_color));

            var phoneMargins = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            phoneMargins.SetMargins(0, 10, 0, 10);
            _txtPhone = new EditText(context)
            {
                Id = Resource.Id.txtOtpPhone,
                Hint = TextSource.GetText("msgPhonenumber"),
                TextSize = Helper.IsTabletDevice() ? 18 : 16
            };
            _txtPhone.SetSingleLine(true);
            _txtPhone.SetBackgroundResource(Resource.Drawable.edittext_selector);
            _txtPhone.LayoutParameters = phoneMargins;
            _txtPhone.InputType = Android.Text.InputTypes.ClassNumber;
            // Caps input at 10 characters to match the exact-length check in GenerateOtp, and
            // ClassNumber brings up a numeric keyboard.
            _txtPhone.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(10) });
            var buttonMargins = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            buttonMargins.SetMargins(0, 0, 0, 30);
            _btnGenerateOtp = new Button(context);
            _btnGenerateOtp.SetBackgroundResource(Resource.Drawable.main_button_selector);
            _btnGenerateOtp.SetTextColor(Resources.GetColor(Resource.Color.main_button_text_color));
            _btnGenerateOtp.Text = TextSource.GetText("msgSendCode");
            _btnGenerateOtp.SetAllCaps(false);
            _btnGenerateOtp.TextSize = Helper.IsTabletDevice() ? 18 : 16;
            _btnGenerateOtp.LayoutParameters = buttonMargins;
            _btnGenerateOtp.Gravity = GravityFlags.Center;

            _llSendOtp.AddView(_lblPhone);
            _llSendOtp.AddView(_txtPhone);
            _llSendOtp.AddView(_btnGenerateOtp);


            _llVerifyOtp = new LinearLayout(context);
            _llVerifyOtp.Orientation = Orientation.Vertical;
            _llVerifyOtp.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            {
                RightMargin = 30,
                LeftMargin = 30,
            };
            // Starts hidden; GenerateOtp reveals it only after a successful send.
            _llVerifyOtp.Visibility = ViewStates.Gone;
            _lblVerifyMsg = new TextView(context)
            {
                TextSize = Helper.IsTabletDevice() ? 20 : 16,
                LayoutParameters = margins
            };
            _lblVerifyMsg.SetTextColor(Resources.GetColor(Resource.Color.input_field_label_color));

            _txtVerificationCode = new EditText(context)
            {
                Id = Resource.Id.txtOtpCode,
                Hint = TextSource.GetText("msgVerificationCode"),
                TextSize = Helper.IsTabletDevice() ? 18 : 16
            };
            _txtVerificationCode.SetBackgroundResource(Resource.Drawable.edittext_selector);
            _txtVerificationCode.SetSingleLine(true);
            _txtVerificationCode.InputType = Android.Text.InputTypes.ClassNumber;
            _txtVerificationCode.LayoutParameters = phoneMargins;
            _btnVerifyOtp = new Button(context)
            {
                LayoutParameters = buttonMargins,
                Text = TextSource.GetText("msgVerifyOtp"),
                TextSize = Helper.IsTabletDevice() ? 18 : 16,
                
            };
            _btnVerifyOtp.SetAllCaps(false);
            _btnVerifyOtp.SetBackgroundResource(Resource.Drawable.main_button_selector);
            _btnVerifyOtp.SetTextColor(Resources.GetColor(Resource.Color.main_button_text_color));
            _btnVerifyOtp.Gravity = GravityFlags.Center;

            _lblOtpTimer = new TextView(context)
            {
                TextSize = Helper.IsTabletDevice() ? 20 : 16,
                LayoutParameters = margins
            };
            _lblOtpTimer.SetTextColor(Resources.GetColor(Resource.Color.input_field_result_color));
            _lblOtpTimer.Gravity = GravityFlags.Center;

            _btnResend = new Button(context)
            {
                LayoutParameters = buttonMargins,
                Text = TextSource.GetText("msgResend"),
                TextSize = Helper.IsTabletDevice() ? 18 : 16
            };
            _btnResend.SetAllCaps(false);
            _btnResend.SetBackgroundResource(Resource.Drawable.main_button_selector);
            _btnResend.SetTextColor(Resources.GetColor(Resource.Color.main_button_text_color));
            _btnResend.Gravity = GravityFlags.Center;
            // Stays disabled until the first countdown reaches zero in OnTimedEvent.
            _btnResend.Enabled = false;
            _btnResend.SetBackgroundResource(Resource.Drawable.main_button_selector);



            _llVerifyOtp.AddView(_lblVerifyMsg);
            _llVerifyOtp.AddView(_txtVerificationCode);
            _llVerifyOtp.AddView(_btnVerifyOtp);
            _llVerifyOtp.AddView(_btnResend);


            _lblSucess = new TextView(context)
            {
                TextSize = Helper.IsTabletDevice() ? 26 : 18,
                LayoutParameters = margins
            };
            _lblSucess.Gravity = GravityFlags.Center;
            // Stays hidden until verification succeeds or the final countdown runs out.
            _lblSucess.Visibility = ViewStates.Gone;

            this.AddView(_llSendOtp);
            this.AddView(_llVerifyOtp);
            this.AddView(_lblSucess);

            _btnGenerateOtp.Click += _btnGenerateOtp_Click;
            _btnVerifyOtp.Click += _btnVerifyOtp_Click;
            _btnResend.Click += _btnResend_Click;
        }

        public void _btnGenerateOtp_Click(object sender, EventArgs e)
        {
            // Runs off the UI thread so the network send does not block the screen, which is why
            // GenerateOtp marshals its view changes back.
            Task.Run(() => GenerateOtp());
        }


        public async void GenerateOtp()
        {
            // Validation runs before any code is generated or the busy indicator is shown.
            if (string.IsNullOrEmpty(_txtPhone.Text))
            {
                Prompt.Alert("Please Enter the Phone number", null, "Validation Error", "OK");
                return;
            }

            if (_txtPhone.Text.Length != 10)
            {
                Prompt.Alert("Please enter valid phone number", null, "Validation Error", "OK");
                return;
            }
            // The code and number are captured here, so verification compares against this send's
            // values even if the text box changes later.
            otp = Helper.GenerateOtp();
            phoneNumber = _txtPhone.Text;
            // Shows a busy overlay. The IsActive = false publish after the try/catch clears it
            // whether the send succeeded, was refused or threw.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgLoading") });
            try
            {
                // The Context must be an Activity, because every view change below goes through
                // RunOnUiThread.
                var activity = Context as Activity;
                var response = await ReportDelegate.SendMessage(phoneNumber, otp);
                if (response.Status == Core.Security.Contract.Dto.ResultStatus.Success)
                {
                    activity.RunOnUiThread(() =>
                    {
                        _llSendOtp.Visibility = ViewStates.Gone;
                        _llVerifyOtp.Visibility = ViewStates.Visible;
                        // The localized prefix followed by the number, for example the prompt text
                        // then 5551234567.
                        _lblVerifyMsg.Text = TextSource.GetText("msgVerificationMsg") + _txtPhone.Text;
                        _timer = new System.Timers.Timer();
                        _timer.Interval = 1000;
                        // Elapsed fires on a thread-pool thread every 1000 ms, so OnTimedEvent
                        // does its own marshalling to the UI thread.
                        _timer.Elapsed += OnTimedEvent;
                        _countSeconds = 30;
                        _timer.Enabled = true;
                    });
                }
                else
                {
                    // Any status other than Success ends here, and the phone panel stays visible
                    // so the user can try again.
                    Prompt.Alert("Phone number already exists", null, "Validation Error", "OK");
                }
            }
            catch (Exception ex)
            {
                // Failures go to the shared handler with the connection-error text key, and the
                // visible panel does not change.
                Calnetro.Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public void _btnVerifyOtp_Click(object sender, EventArgs e)
        {
            // An empty code box does nothing, and no alert is shown.
            if (!string.IsNullOrEmpty(_txtVerificationCode.Text))
            {
                if (_txtVerificationCode.Text == otp)
                {
                    // Stopping the timer first keeps OnTimedEvent from overwriting this success
                    // state with the timeout result.
                    _timer.Stop();
                    _llSendOtp.Visibility = ViewStates.Gone;
                    _llVerifyOtp.Visibility = ViewStates.Gone;
                    _lblSucess.Visibility = ViewStates.Visible;
                    _lblSucess.Text = "Pin has been Verified";
                    _lblSucess.SetTextColor(Resources.GetColor(Resource.Color.alert_success_color));
                    _field.IsVerified = true;
                    // Stored as the number and code joined by "|||", for example
                    // 5551234567|||<code>.
                    _field.Value = phoneNumber + "|||" + otp;
                    return;
                }

                Prompt.Alert("Verification code entered is incorrect", null, "Validation Error", "OK");
            }
        }

        public void _btnResend_Click(object sender, EventArgs e)
        {
            Task.Run(() => ResendOtp());

        }

        public async void ResendOtp()
        {
            var activity = Context as Activity;
            // Disables the button at once so it cannot be pressed again while this send is in
            // flight, and rereads the number from the text box.
            activity.RunOnUiThread(() =>
            {
                _btnResend.Enabled = false;
                _btnResend.SetBackgroundResource(Resource.Drawable.main_button_selector);
                phoneNumber = _txtPhone.Text;
            });
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, Message = TextSource.GetText("msgLoading") });
            try
            {

                // Sends the same code that GenerateOtp made, so a code typed from the first
                // message still matches.
                var response = await ReportDelegate.SendMessage(phoneNumber, otp);
                if (response.Status == Core.Security.Contract.Dto.ResultStatus.Success)
                {
                    activity.RunOnUiThread(() =>
                    {
                        // Restarts the countdown from 30, because OnTimedEvent reset _countSeconds
                        // when it stopped the timer.
                        _timer.Start();
                    });

                }
                else if(response.Status== Core.Security.Contract.Dto.ResultStatus.Error)
                {
                    Prompt.Alert("Unable to send Otp", null, "Error", "OK");
                }
            }
            catch (Exception ex)
            {
                Calnetro.Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
        public void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The decrement happens on the timer thread, and the UI lambda reads the value when it
            // runs.
            _countSeconds--;
            (Context as Activity).RunOnUiThread(() =>
            {
                _btnResend.Text = "Resend (" + _countSeconds + " seconds)";
                // In the first countdown, 30 down to 0 with timerCount 1 takes the else branch,
                // which enables resend and raises timerCount to 2. After a resend, the second
                // countdown reaching 0 takes this branch.
                if (timerCount == 2 && _countSeconds == 0)
                {
                    _timer.Stop();
                    _llSendOtp.Visibility = ViewStates.Gone;
                    _llVerifyOtp.Visibility = ViewStates.Gone;
                    _lblSucess.Visibility = ViewStates.Visible;
                    // On the final timeout both panels hide, and the field value keeps only the
                    // phone number without any code.
                    _lblSucess.Text = "Pin has not been Verified";
                    _lblSucess.SetTextColor(Android.Graphics.Color.Red);
                    _field.IsVerified = true;
                    _field.Value = phoneNumber;
                }
                else
                {
                    if (_countSeconds == 0)
                    {
                        _timer.Stop();
                        // Resetting the count here means the resend handler only needs to call
                        // Start.
                        _countSeconds = 30;
                        _btnResend.Text = "Resend Otp";
                        _btnResend.Enabled = true;
                        timerCount++;
                    }

                }
            });

        }
        public override void Update(ReportFieldDto field)
        {

        }


    }

}
