/*
 * Validates user settings with FluentValidation; Program registers it as IValidator<UserSettings>.
 * Each rule has a When condition on ContactChannel, so a null channel or None is never checked.
 */
using DizzyApp.Core.Models;
using DizzyApp.Translations.Resources;
using FluentValidation;

namespace DizzyApp.Core.Validators
{
    /// <summary>
    /// Contact details are checked only for the chosen channel, and storing them needs consent.
    /// </summary>
    public class UserSettingsValidator : AbstractValidator<UserSettings>
    {
        public UserSettingsValidator()
        {
            // Cascade Stop ends the chain at the first failure, so an empty email reports
            // InvalidEmail once and is not checked again as an address.
            RuleFor(p => p.Email).Cascade(CascadeMode.Stop)
                .NotEmpty().WithMessage(Translation.InvalidEmail).EmailAddress().WithMessage(Translation.InvalidEmail)
                .When(p => p.ContactChannel == ContactChannel.Email);
            // Only presence is checked for the phone number, not its format.
            RuleFor(p => p.TelephoneNumber).NotEmpty().WithMessage(Translation.TelephoneNumberRequired)
                .When(p => p.ContactChannel == ContactChannel.Sms);
            RuleFor(p => p.ConsentStoringContactInformation).Equal(true).WithMessage(Translation.ConsentRequired)
                .When(p => p.ContactChannel is ContactChannel.Sms or ContactChannel.Email);
        }
    }
}
