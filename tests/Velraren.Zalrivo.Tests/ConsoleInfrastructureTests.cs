/*
 * Checks the console's filter, password, command and busy-indicator rules in memory, with no
 * server or WPF. Each test builds one object, drives it through its setters or calls, and asserts
 * its state. Filters are checked by applying the expression they build to a small queryable with
 * Where, so each expected array holds the values that pass.
 */
using System.Linq;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// The console's rules that run without WPF: the filters' expressions, its commands and its busy
    /// indicator.
    /// </summary>
    public class ConsoleInfrastructureTests
    {
        [Fact]
        public void AnItemsFilterKeepsTheSelectedItemsOrLeavesThemOut()
        {
            var filter = new ItemsFilter<int, int>(new[] { 1, 2, 3 }, "numbers", n => n.ToString())
            {
                ItemEqualExpression = n => value => value == n,
                ItemNotEqualExpression = n => value => value != n
            };
            var values = new[] { 1, 2, 3, 4 }.AsQueryable();
            // With no item selected, the expression keeps nothing, so all four values drop out.
            Assert.Empty(values.Where(filter.GetFilterExpression()));

            // Selecting 1 and 3 marks the filter dirty.
            filter.Items.Where(m => m.Item != 2).ToList().ForEach(m => m.Selected = true);
            Assert.True(filter.IsDirty);
            Assert.Equal(new[] { 1, 3 }, values.Where(filter.GetFilterExpression()));
            // Excluded turns the same selection around. Besides 2, the value 4 also passes,
            // although 4 is not among the filter's items.
            filter.FilterOption = FilterOption.Excluded;
            Assert.Equal(new[] { 2, 4 }, values.Where(filter.GetFilterExpression()));

            // Clear sets the option back to Included and leaves the filter clean.
            filter.Clear();
            Assert.Equal(FilterOption.Included, filter.FilterOption);
            Assert.False(filter.IsDirty);
        }

        [Fact]
        public void TextAndBooleanFiltersApplyOnlyWithAValue()
        {
            var names = new[] { "alpha", "beta", "gamma" }.AsQueryable();
            var text = new TextFilter<string>("name") { TextFilterExpression = pattern => name => name.Contains(pattern) };
            // A pattern of only spaces leaves the filter clean. " ta " still finds "beta", so the
            // pattern is trimmed before the expression uses it.
            text.TextPattern = "   ";
            Assert.False(text.IsDirty);
            text.TextPattern = " ta ";
            Assert.True(text.IsDirty);
            Assert.Equal(new[] { "beta" }, names.Where(text.GetFilterExpression()));
            text.Clear();
            Assert.Equal(string.Empty, text.TextPattern);

            // Setting Enabled alone makes the filter dirty. The expression receives true as
            // isChecked, so of true and false only false passes.
            var read = new BooleanFilter<bool>("read", "is read") { IsCheckedFilterExpression = isChecked => isRead => isRead == !isChecked };
            Assert.False(read.IsDirty);
            read.Enabled = true;
            Assert.True(read.IsDirty);
            Assert.Equal(new[] { false }, new[] { true, false }.AsQueryable().Where(read.GetFilterExpression()));
        }

        [Fact]
        public void AGroupsPasswordIsStoredHashedOnlyWhenBothEntriesMatch()
        {
            var password = new Velraren.Zalrivo.Model.NativeProperty { PropertyPath = "avastcfg://velraren5/Common/Password", PropertyValue = "" };
            var settings = new Velraren.Net.Console.Network.ViewModels.PasswordSettingsViewModel(new[] { password });

            // Two entries that differ give two validation errors and leave the property as it was.
            // Entries that match store the hash of the password.
            settings.EnteredPassword = "Secret1";
            settings.ReenteredPassword = "Secret2";
            Assert.Equal(2, settings.Validate(true).Count);
            Assert.Equal("", password.PropertyValue);

            settings.ReenteredPassword = "Secret1";
            Assert.Empty(settings.Validate(true));
            Assert.Equal(ServiceTests.Hash("Secret1"), password.PropertyValue);
        }

        [Fact]
        public void ADelegateCommandAsksItsPredicateAndTellsOfChanges()
        {
            var executed = 0;
            ICommand command = new DelegateCommand<int>(n => executed += n, n => n < 5);
            var changes = 0;
            command.CanExecuteChanged += (s, e) => changes++;

            // Null passes even though it is not an int below 5, while 7 is refused by the
            // predicate.
            Assert.True(command.CanExecute(null));
            Assert.False(command.CanExecute(7));
            command.Execute(3);
            Assert.Equal(3, executed);
            ((DelegateCommand<int>)command).RaiseCanExecuteChanged();
            Assert.Equal(1, changes);
            // A command made without a predicate can execute any argument.
            Assert.True(new DelegateCommand<string>(s => { }).CanExecute("any"));
        }

        [Fact]
        public void TheBusyIndicatorStaysBusyUntilEachStartedWorkIsDone()
        {
            // Two starts need two dones before the indicator is idle. An extra done does not keep
            // a later start from making it busy again.
            var busy = new BusyIndicatorViewModel();
            busy.NotifyWorkStarted();
            busy.NotifyWorkStarted();
            busy.NotifyWorkDone();
            Assert.True(busy.IsBusy);
            busy.NotifyWorkDone();
            busy.NotifyWorkDone();
            Assert.False(busy.IsBusy);
            busy.NotifyWorkStarted();
            Assert.True(busy.IsBusy);
        }
    }
}
