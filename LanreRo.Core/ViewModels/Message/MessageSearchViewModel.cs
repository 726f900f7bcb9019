/*
 * Loads a list of messages through the injected message delegate and exposes it, sorted newest
 * first, with a filter flag for binding. Init and LoadCommand both start LoadMessages on a
 * background task. That method publishes a BackgroundActivityMessage and sets IsBusy before the
 * call, then clears both afterwards. Any exception from the call goes to ExceptionHandler, and the
 * busy state is still cleared because the reset follows the try/catch.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using LanreRo.Core.Message.Contract;
using LanreRo.Core.Message.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Plugin.Geolocator.Abstractions;
using MvvmCross.Plugins.Messenger;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;

namespace LanreRo.Core.ViewModels.Message
{
    public class MessageSearchViewModel :BaseViewModel
	{
	    private  MvxSubscriptionToken _messageSearchFilterToken;


        private IMvxMessenger Messenger { get; set; }
        public IMessageDelegate MessageDelegate { get; set; }

        public MessageSearchViewModel(IMvxMessenger messenger, IMessageDelegate messageDelegate)
        {
            Messenger = messenger;
            MessageDelegate = messageDelegate;

        }

        public void Init()
        {
            // LoadMessages is async void, so the started task ends at its first await rather than
            // when the messages arrive.
            Task.Run(() => LoadMessages());
        }

		bool _isFilterActive;
	    public bool IsFilterActive
	    {
	        get { return _isFilterActive; }
	        set
	        {
	            _isFilterActive = value;
	            RaisePropertyChanged(() => IsFilterActive);
	        }
	    }

	    private List<MessageDto> _messages;

		public List<MessageDto> Messages
	    {
	        get { return _messages; }
	        set
	        {
	            _messages = value;
	            RaisePropertyChanged(() => Messages);
	        }
	    }

	    private ICommand _loadCommand;
		public ICommand LoadCommand
		{
			get
			{
				// Created on first access and then reused, so every binding gets the same command
				// instance.
				_loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
				return _loadCommand;
			}
		}

	    private void DoLoadCommand()
	    {
	        Task.Run(() => LoadMessages());
        }

	    private MvxCommand<MessageDto> _searchItemSelectedCommand;
		public ICommand SearchItemSelectedCommand
		{
			get
			{
				_searchItemSelectedCommand = _searchItemSelectedCommand ?? new MvxCommand<MessageDto> (DoSearchItemSelectedCommand);
				return _searchItemSelectedCommand;
			}
		}

	    public void DoSearchItemSelectedCommand(MessageDto message)
		{
		}

		private MvxCommand _searchFiltersCommand;

		public ICommand SearchFiltersCommand
		{
			get
			{
				_searchFiltersCommand = _searchFiltersCommand ?? new MvxCommand(() =>
				{
				});
				return _searchFiltersCommand;
			}
		}


	    public async void LoadMessages()
	    {
	        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
	        IsBusy = true;
	        try
	        {
	            // If the delegate throws, control jumps to the catch below, and Messages and
	            // IsFilterActive keep their previous values.
	            MessageSearchResultDto messageSearch = await MessageDelegate.List(null, false, true, count: 12);
	            // Example: CreatedDate values t1 < t2 < t3, arriving in any order, come out as t3,
	            // t2, t1.
	            Messages = messageSearch.Messages.OrderByDescending(x => x.CreatedDate).ToList();
	            IsFilterActive = messageSearch.IsFilterActive;
            }
            catch (Exception ex)
	        {
	            ExceptionHandler.HandleException(ex, null, true);
	        }

	        IsBusy = false;
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });

        }

    }
}
