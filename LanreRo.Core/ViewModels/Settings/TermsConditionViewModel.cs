using LanreRo.Core.Utility;
using MvvmCross.Plugins.JsonLocalization;
using MvvmCross.Core.ViewModels;
using Calnetro.Core.Cross.Data;
using Calnetro.Core.CommonBusiness;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.Messages;

using LanreRo.Core.ViewModels.Login;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.Security.Contract;

namespace LanreRo.Core.ViewModels.Settings
{
    /// <summary>
    /// Terms condition viewmodel.
    /// </summary>
    public class TermsConditionViewModel : BaseViewModel
    {
        #region Fields
        private bool _termCondition;
        private bool _privacy;
        #endregion
        #region Properties.
       
        /// <summary>
        /// Gets or sets the builder.
        /// </summary>
        /// <value>The builder.</value>
        private IMvxTextProviderBuilder Builder { get; set; }

        /// <summary>
        /// Gets or sets the messenger.
        /// </summary>
        /// <value>The messenger.</value>
        private IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// Gets or sets the prompt.
        /// </summary>
        /// <value>The prompt.</value>
        private ICalnetroPrompt Prompt { get; set; }

        /// <summary>
        /// Gets or sets the security delegate.
        /// </summary>
        /// <value>The security delegate.</value>
        public ISecurityDelegate SecurityDelegate { get; set; }
        #endregion


        #region Ctor.
        /// <summary>
        /// Initializes a new instance of the <see cref="LanreRo.Core.ViewModels.Settings.TermsConditionViewModel"/> class.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <param name="messenger">Messenger.</param>
        /// <param name="prompt">Prompt.</param>
        /// <param name="securityDelegate">Security delegate.</param>
        public TermsConditionViewModel(IMvxTextProviderBuilder builder, IMvxMessenger messenger, ICalnetroPrompt prompt, ISecurityDelegate securityDelegate)
        {
            Builder = builder;
            Messenger = messenger;
            Prompt = prompt;
            SecurityDelegate = securityDelegate;
            
        }

        /// <summary>
        /// Called by navigation with parameters matched by name; a flag that is not supplied
        /// arrives as false.
        /// </summary>
        public void Init(bool termsCondition, bool privacy)
        {
            // Either flag may be set; the view chooses which text to show from these values.
            TermsCondition = termsCondition;
            Privacy = privacy;
        }

        #endregion


        #region Binded properties.

        public bool TermsCondition 
        {
            get { return _termCondition; }
            set
            {
                _termCondition = value;
                RaisePropertyChanged(() => TermsCondition);
            } 
        }

        public bool Privacy
        {
            get { return _privacy; }
            set
            {
                _privacy = value;
                RaisePropertyChanged(() => Privacy);
            }
        }
        #endregion
    }
}
