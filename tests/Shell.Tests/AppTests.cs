using At.Application.Controls.Authorization;
using At.Application.Controls.Authorization.Commands;
using At.Application.Controls.Authorization.ViewModels;
using At.Application.Core.Languages;
using At.Application.Core.Services;
using Xunit;

namespace Shell.Tests
{
    // The shell's account forms (At.Application) as far as they run without WPF.
    public class AppTests
    {
        [Fact]
        public void Edit_user_form_checks_the_fields_and_the_client_fields_only_for_a_supervisor()
        {
            // A non-supervisor: the client name is not checked, so an empty institution name
            // raises no message.
            var form = new EditUserWindowViewModel { User = new EmployeeMyView { FirstName = "Jan", LastName = "Kowalski", UserName = "jan.k", Email = "jan@", InstitutionName = "" } };
            Assert.Equal(LanguageProvider.GetString("EUW_Info4"), form["Email"]);
            Assert.Equal(string.Empty, form["Login"]);
            Assert.Equal(string.Empty, form["ClientName"]);
            // A message on any field keeps Save disabled.
            Assert.False(form.SaveCommand.CanExecute(null));

            form.Email = "jan@example.com";
            Assert.Equal(string.Empty, form["Email"]);
            Assert.Null(form.Error);
            Assert.True(form.SaveCommand.CanExecute(null));

            // As a supervisor, a one-letter first name, a login with a space and an empty
            // institution name each get a message.
            form.User = new EmployeeMyView { FirstName = "J", LastName = "Kowalski", UserName = "jan k", Email = "jan@example.com", IsSuperVisor = true, InstitutionName = "" };
            Assert.Equal(LanguageProvider.GetString("EUW_Info1"), form["FirstName"]);
            Assert.Equal(LanguageProvider.GetString("EUW_Info3"), form["Login"]);
            Assert.Equal(LanguageProvider.GetString("EUW_Info5"), form["ClientName"]);
        }

        [Fact]
        public void Sign_in_screen_goes_to_the_reminder_and_licence_forms_and_refuses_a_malformed_key()
        {
            var login = new LogInControlViewModel();
            login.PasswordResetCommand.Execute(login);
            Assert.Equal(AuthorizationControls.PasswordRemind, login.CurrentControl);
            login.RegisterCommand.Execute(login);
            Assert.Equal(AuthorizationControls.Licence, login.CurrentControl);
            // Setting the connection error on the screen brings it back to the login form.
            login.Error = LanguageProvider.GetString("Serwer_Info2");
            Assert.Equal(AuthorizationControls.Login, login.CurrentControl);

            var check = new CheckLicenceCommand { Licence = "not-a-key" };
            WebServiceExceptionEventArgs error = null;
            check.ErrorOccurred += (s, e) => error = e;
            // A malformed key must fail before validation, so raising LicenceIsValidated fails the
            // test.
            check.LicenceIsValidated += () => Assert.Fail("validated");
            check.Execute(null);
            // With the null check, an error that never arrived fails this assert and does not
            // throw.
            Assert.Equal(LanguageProvider.GetString("Err_InvalidLicenseKey"), error?.Message);
        }
    }
}
