/*
 * Tests the message list and screenshot audit messages with the network forced online or offline
 * through scopes that last until disposed. The constructor logs in when Home is not shown. List
 * builds a fresh view model through the container, runs its load and spins for up to 10 s until
 * Messages is set. Screenshot runs the command on another fresh view model, then reloads lists
 * until a matching message appears.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calnetro.Core.Network;
using LanreRo.Core.Message.Contract;
using LanreRo.Core.Message.Contract.Dto;
using LanreRo.Core.ViewModels.Message;
using MvvmCross.Platform;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class MessageTests
	{
		readonly AppFixture _app;
		public MessageTests(AppFixture app) { _app = app; if (!app.Device.Screen().Contains("HomeView")) app.Login(); }

		static MessageSearchViewModel List()
		{
			var vm = Mvx.IocConstruct<MessageSearchViewModel>();
			vm.LoadCommand.Execute(null);
			Assert.True(SpinWait.SpinUntil(() => vm.Messages != null, 10000));
			return vm;
		}

		static IDisposable Net(NetworkScopeOption option) => BaseNetworkScopeFactory.Factory.CreateScope(option);

		static bool Screenshot(Func<MessageDto, bool> stored)
		{
			Mvx.IocConstruct<MessageSearchViewModel>().ScreenshotCommand.Execute(null);
			return SpinWait.SpinUntil(() => List().Messages.Any(stored), 10000);
		}

		[Fact]
		public async Task List_Online_LoadsNewestFirstFromTheServer()
		{
			using (Net(NetworkScopeOption.ForceOnline))
			{
				// Added out of date order (−3, −1, −2 days), so the order asserted below comes
				// from sorting, not from insertion.
				foreach (var days in new[] { -3, -1, -2 })
					await Mvx.Resolve<IMessageDelegate>().Update(new MessageDto { Message = "m" + days, CreatedDate = DateTime.UtcNow.AddDays(days) });
				var vm = List();
				Assert.InRange(vm.Messages.Count, 3, 12);
				Assert.Equal(vm.Messages.OrderByDescending(m => m.CreatedDate), vm.Messages);
				// Only the test's own "m-" messages are picked out, and they must run newest
				// first.
				Assert.Equal(new[] { "m-1", "m-2", "m-3" }, vm.Messages.Select(m => m.Message).Where(m => m?.StartsWith("m-") == true).Take(3));
				Assert.False(vm.IsFilterActive);
			}
		}

		[Fact]
		public void Screenshot_Online_StoresAuditMessageOnTheServer()
		{
			var start = DateTime.UtcNow;
			using (Net(NetworkScopeOption.ForceOnline))
				Assert.True(Screenshot(m => m.Type == MessageType.Screenshot && m.User?.Username == "manager" && m.CreatedDate >= start));
		}

		[Fact]
		public void Offline_ScreenshotAndListUseTheLocalTable()
		{
			var start = DateTime.UtcNow;
			Func<MessageDto, bool> mine = m => m.Type == MessageType.Screenshot && m.CreatedDate >= start;
			using (Net(NetworkScopeOption.ForceOffline))
				Assert.True(Screenshot(mine));
			// A screenshot taken offline stays in the local table only, so the online list from
			// the server lacks it.
			using (Net(NetworkScopeOption.ForceOnline))
				Assert.DoesNotContain(List().Messages, m => mine(m));
		}

		[Fact]
		public void Scope_OuterDisposedBeforeInner_IsNotRestored()
		{
			var before = BaseNetworkScopeFactory.Factory.CurrentScope;
			var outer = Net(NetworkScopeOption.ForceOffline);
			var inner = Net(NetworkScopeOption.ForceOnline);
			// Disposed out of order: outer first, then inner.
			outer.Dispose();
			inner.Dispose();
			// Afterwards the current scope must be the one from before both were created.
			Assert.Same(before, BaseNetworkScopeFactory.Factory.CurrentScope);
		}
	}
}
