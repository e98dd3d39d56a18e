using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Xunit;

namespace Ixdalin.Frontend.Framework.Wpf.Tests
{
    public class ViewModelTests
    {
        private class Login : NotifyDataErrorInfoBase
        {
            private string user;

            [Required(ErrorMessage = "User missing")]
            public string User
            {
                get => user;
                set => SetProperty(ref user, value);
            }

            public string Password { get; set; }

            public void Check() => Validate();

            public void Fail(string property, string text) => AddErrors(property, new List<string> { text });

            public void Pass(string property) => RemoveErrors(property);

            protected override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
            {
                if (Password == User)
                {
                    yield return new ValidationResult("Password equals user", new[] { nameof(Password) });
                }
            }
        }

        [Fact]
        public void SetPropertyRaisesOnlyForANewValue()
        {
            var login = new Login();
            var changed = new List<string>();
            login.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            login.User = "a";
            login.User = "a";

            Assert.Equal(new[] { nameof(Login.User) }, changed);
        }

        [Fact]
        public void ValidateReportsAttributeAndOwnRulesPerProperty()
        {
            var login = new Login();
            var errorsChanged = new List<string>();
            login.ErrorsChanged += (s, e) => errorsChanged.Add(e.PropertyName);

            login.Check();

            Assert.True(login.HasErrors);
            Assert.Equal(new[] { "User missing" }, login.GetErrors(nameof(Login.User)).Cast<string>());
            Assert.Equal(new[] { "Password equals user" }, login.GetErrors(nameof(Login.Password)).Cast<string>());
            Assert.Contains(nameof(Login.User), errorsChanged);

            login.User = "admin";
            login.Password = "secret";
            login.Check();

            Assert.False(login.HasErrors);
            Assert.Empty(login.GetErrors(nameof(Login.User)));
        }

        [Fact]
        public void HasErrorsIsRaisedOnlyWhenItFlipsAndErrorStringKeepsEachTextOnce()
        {
            var login = new Login();
            var changed = new List<string>();
            login.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            login.Fail("A", "Wrong address");
            login.Fail("B", "Wrong address");
            login.Pass("A");

            Assert.Equal(1, changed.Count(n => n == nameof(NotifyDataErrorInfoBase.HasErrors)));
            Assert.Equal("Wrong address", login.ErrorString);
            login.Pass("B");
            Assert.False(login.HasErrors);
            Assert.Equal(2, changed.Count(n => n == nameof(NotifyDataErrorInfoBase.HasErrors)));
        }

        [Fact]
        public void RangeCollectionAddsAndRemovesWithOneReset()
        {
            var collection = new ObservableRangeCollection<int>(new[] { 1, 2 });
            var actions = new List<System.Collections.Specialized.NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            collection.AddRemoveRange(new[] { 3, 4 }, new[] { 1, 9 });

            Assert.Equal(new[] { 2, 3, 4 }, collection);
            Assert.Equal(System.Collections.Specialized.NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }
    }
}
