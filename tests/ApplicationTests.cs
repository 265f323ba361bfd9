/*
 * Checks the application's behaviour through the stubbed runtime. Each test starts an App the way
 * the plug-in does and takes the MainPage from RootVisual. It then drives the tree view's
 * containers, their check and expand states and the button's click as a user would. Assertions
 * read back both the containers and the bound Family and Member objects, so they cover the
 * container bindings in both directions. The last test queues failing work on the shared
 * dispatcher and reads standard error, where the stub's HtmlWindow.Eval writes any script it is
 * given.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Xunit;

namespace SilverlightApplication1.Tests
{
    // The jobs of ../shared/jobs.md, each on an application started as the plug-in starts it.
    public class ApplicationTests
    {
        private readonly MainPage page;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own App and page, and
        /// no check or expand state carries over between tests.
        /// </summary>
        public ApplicationTests()
        {
            var app = new App();
            app.Start();
            this.page = (MainPage)app.RootVisual;
        }

        [Fact]
        public void StartShowsBothFamiliesWithSimpsonsSelected()
        {
            Assert.Equal(new[] { "Simpsons", "Flanders" }, this.page.treeView1.Containers.Select(c => ((Family)c.Item).Name));
            Assert.True(this.Family(0).IsSelected);
            Assert.Equal("Show checked items", this.Button().Content);
        }

        [Fact]
        public void MemberItemsHaveNoLoadOnDemandFamilyItemsKeepIt()
        {
            RadTreeViewItem flanders = this.Family(1);
            Assert.True(flanders.IsLoadOnDemandEnabled);
            // Flanders is checked before it is expanded. Member containers start with the tree
            // view's load-on-demand flag like every container, so the last assertion checks that
            // the flag is off for members.
            flanders.CheckState = ToggleState.On;
            flanders.IsExpanded = true;
            Assert.Equal(4, flanders.Containers.Count);
            Assert.All(flanders.Containers, c => Assert.False(c.IsLoadOnDemandEnabled));
        }

        [Fact]
        public void ExpandingAFamilyLoadsItsMembersOnDemand()
        {
            RadTreeViewItem simpsons = this.Family(0);
            simpsons.IsExpanded = true;
            Assert.Equal(new[] { "Homer", "Marge", "Bart", "Lisa", "Maggie" }, simpsons.Containers.Select(c => ((Member)c.Item).Name));
            Assert.All(simpsons.Containers, c => Assert.Equal(((Member)c.Item).IsChecked, c.CheckState == ToggleState.On));
            Assert.False(simpsons.IsLoadOnDemandEnabled);
        }

        [Fact]
        public void CheckingAFamilyLoadsItsMembersAndUncheckingPassesDownToShownOnes()
        {
            RadTreeViewItem simpsons = this.Family(0);
            var family = (Family)simpsons.Item;
            simpsons.CheckState = ToggleState.On;
            Assert.True(family.IsChecked);
            Assert.Equal(5, family.Members.Count);

            simpsons.IsExpanded = true;
            simpsons.CheckState = ToggleState.Off;
            Assert.False(family.IsChecked);
            Assert.All(family.Members, m => Assert.False(m.IsChecked));
        }

        [Fact]
        public void ShowCheckedItemsListsCheckedNamesInTreeOrder()
        {
            this.Button().OnClick();
            Assert.Equal("", this.page.checkedItemsResult.Text);

            this.Family(1).CheckState = ToggleState.On;
            this.Family(0).CheckState = ToggleState.On;
            this.Button().OnClick();
            // Flanders is checked first, yet the expected text starts with the Simpsons. The order
            // follows the tree, not the order of checking, and a separator follows the last name
            // too.
            Assert.Equal("Simpsons, Homer, Bart, Flanders, Ned, Maude, Rod, ", this.page.checkedItemsResult.Text);
        }

        [Fact]
        public void CheckStateConverterMapsBothWays()
        {
            var converter = new CheckStateConverter();
            Assert.Equal(ToggleState.On, converter.Convert(true, null, null, null));
            Assert.Equal(ToggleState.Off, converter.Convert(false, null, null, null));
            Assert.Equal(true, converter.ConvertBack(ToggleState.On, null, null, null));
            // Indeterminate converts back to false, just like Off.
            Assert.Equal(false, converter.ConvertBack(ToggleState.Indeterminate, null, null, null));
        }

        [Fact]
        public void UnhandledErrorInQueuedWorkIsReportedToTheHostingPage()
        {
            var console = new StringWriter();
            Console.SetError(console);
            Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("no \"Bart\""));
            Deployment.Current.Dispatcher.Run();
            // The exception message's double quotes appear as single quotes in the expected
            // script.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application no 'Bart'", console.ToString());
        }

        private RadTreeViewItem Family(int index)
        {
            return this.page.treeView1.Containers[index];
        }

        private Button Button()
        {
            // The button is the second child of the first StackPanel in LayoutRoot, the same path
            // Program uses.
            return (Button)((StackPanel)this.page.LayoutRoot.Children[0]).Children[1];
        }
    }
}
