using System;
using System.Collections.Generic;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class TzWizardTests
	{
		[Fact]
		public void StepsThroughItsPagesAndLetsAPageRedirectOrStop()
		{
			using (TzWizard wizard = new TzWizard())
			{
				TzWizardPage first = new TzWizardPage(), second = new TzWizardPage(), third = new TzWizardPage { IsFinishPage = true };
				wizard.Pages.AddRange(new[] { first, second, third });
				wizard.ActivatePage(first);
				List<string> shown = new List<string>();
				second.ShowFromNext += delegate { shown.Add("second"); };
				third.ShowFromNext += delegate { shown.Add("third"); };
				first.CloseFromNext += (s, e) => e.Page = third;

				wizard.Next();
				Assert.Same(third, wizard.Page);
				wizard.Back();
				Assert.Same(first, wizard.Page);

				first.BeforeCloseFromNext += (s, e) => e.Cancel = true;
				wizard.Next();
				Assert.Same(first, wizard.Page);
				Assert.Equal(new[] { "third" }, shown);
			}
		}

		[Fact]
		public void NextOnTheFinishPageRaisesCloseFromFinish()
		{
			using (TzWizard wizard = new TzWizard())
			{
				TzWizardPage only = new TzWizardPage();
				wizard.Pages.Add(only);
				wizard.ActivatePage(only);
				wizard.SetFinishPage(only, true);
				bool finished = false;
				wizard.CloseFromFinish += (s, e) => { finished = true; e.Cancel = true; };
				wizard.Next();
				Assert.True(finished);
				Assert.Same(only, wizard.Page);
			}
		}
	}

	public class UINavigationTests
	{
		private class Page : UIPaneItem
		{
			public readonly List<string> Log;
			public Page(UI ui, string name, List<string> log) : base(ui) { Name = name; Log = log; }
			protected override void InitMode() { Log.Add("init " + Name); }
			protected override void DoneMode() { Log.Add("done " + Name); }
		}

		[Fact]
		public void SelectingANavigationButtonShowsItsPagesAndLeavesTheOld()
		{
			using (UI ui = new UI())
			{
				var log = new List<string>();
				UINavigationBarButton ledger = new UINavigationBarButton("Ledger"), payables = new UINavigationBarButton("Payables");
				ledger.Items.Add(new Page(ui, "postings", log));
				payables.Items.Add(new Page(ui, "invoices", log));
				ui.AddButton(ledger);
				ui.AddButton(payables);

				ui.NavigationPane.SelectedIndex = 0;
				Assert.Equal("postings", ui.SelectedItem.Name);
				ui.NavigationPane.SelectedIndex = 1;
				Assert.Equal("invoices", ui.SelectedItem.Name);
				Assert.Same(payables, ui.SelectedLink);
				Assert.Equal(new[] { "init postings", "done postings", "init invoices" }, log);
			}
		}

		[Fact]
		public void OnlyTheChosenPageOfAButtonBuildsItsDataAndChoosingAnotherLeavesIt()
		{
			using (UI ui = new UI())
			{
				var log = new List<string>();
				UINavigationBarButton client = new UINavigationBarButton("Client");
				Page clients = new Page(ui, "clients", log), years = new Page(ui, "years", log);
				client.Items.Add(clients);
				client.Items.Add(years);
				ui.AddButton(client);

				ui.NavigationPane.SelectedIndex = 0;
				Assert.Equal(new[] { "init clients" }, log);
				ui.SelectedItem = years;
				Assert.Equal(new[] { "init clients", "done clients", "init years" }, log);
			}
		}
	}
}
