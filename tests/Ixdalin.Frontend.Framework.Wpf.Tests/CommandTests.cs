using System.Windows.Input;
using Xunit;

namespace Ixdalin.Frontend.Framework.Wpf.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CommandRunsItsActionWhenItsConditionAllows()
        {
            var allowed = false;
            var runs = 0;
            ICommand command = new DelegateCommand(() => runs++, () => allowed);

            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);

            Assert.Equal(1, runs);
        }

        [Fact]
        public void CommandWithoutPermissionCannotExecuteAndTellsItsListeners()
        {
            var command = new DelegateCommand<int>(i => { });
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            ((IDelegateCommand)command).HasPermission = false;
            command.RaiseCanExecuteChanged();

            Assert.False(((ICommand)command).CanExecute(1));
            Assert.Equal(2, raised);
        }
    }
}
