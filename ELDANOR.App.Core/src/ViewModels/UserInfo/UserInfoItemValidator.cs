/*
 * Validates the user-info edit form: email fields must be well-formed, and phone fields must fit
 * length limits taken from UserInfoSettings. Each phone field has two rules, one with the
 * international limits and one with the national limits, and the SmsAllowInternationalNumber flag
 * makes exactly one of the pair apply. Empty or null fields are never checked. Private mail and
 * both work phone fields are checked only for employees.
 */
using FluentValidation;
using ELDANOR.Data.Models;
using ELDANOR.App.Core.Interfaces.Services;

namespace ELDANOR.App.Core.ViewModels.UserInfo
{
    public class UserInfoItemValidator : AbstractValidator<UserInfoEditViewModel>
    {
        public UserInfoItemValidator(UserInfoSettings setting, IAuthService authService)
        {
            // The employee flag is read once here and captured by the When conditions, so a
            // validator built before the user's role changes keeps the old answer.
            bool isEmployee = authService.IsEmployee;

            // With Stop, the first failing check in a rule ends that rule, so each rule reports at
            // most one message per field.
            CascadeMode = FluentValidation.CascadeMode.Stop;

            RuleFor(vm => vm.WorkMail)
                .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage("InvalidEmail")
                .When(vm => !string.IsNullOrEmpty(vm.WorkMail));

            RuleFor(vm => vm.PrivateMail)
                .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage("InvalidEmail")
                .When(vm => isEmployee && !string.IsNullOrEmpty(vm.PrivateMail));

            // When covers both length checks before it. Lengths count every character, including
            // any plus sign or spaces; for example, with an international minimum of 10, "+45
            // 1234" (8 characters) fails with InvalidPhoneNumber.
            RuleFor(vm => vm.PhoneNumber)
                .MinimumLength(setting.SmsMinInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.PhoneNumber));

            // Mirrors the rule above with the national limits; the negated flag means only one of
            // the pair runs for a given settings object.
            RuleFor(vm => vm.PhoneNumber)
                .MinimumLength(setting.SmsMinNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => !setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.PhoneNumber));

            RuleFor(vm => vm.PrivateMobilePhone)
                .MinimumLength(setting.SmsMinInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.PrivateMobilePhone));

            RuleFor(vm => vm.PrivateMobilePhone)
                .MinimumLength(setting.SmsMinNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => !setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.PrivateMobilePhone));

            // The work phone rules add the employee condition, so for non-employees these fields
            // pass whatever they contain.
            RuleFor(vm => vm.WorkMobilePhone)
                .MinimumLength(setting.SmsMinInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => isEmployee && setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.WorkMobilePhone));

            RuleFor(vm => vm.WorkMobilePhone)
                .MinimumLength(setting.SmsMinNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => isEmployee && !setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.WorkMobilePhone));

            RuleFor(vm => vm.WorkPhoneNumber)
                .MinimumLength(setting.SmsMinInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxInternationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => isEmployee && setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.WorkPhoneNumber));

            RuleFor(vm => vm.WorkPhoneNumber)
                .MinimumLength(setting.SmsMinNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .MaximumLength(setting.SmsMaxNationalNumberLength).WithMessage("InvalidPhoneNumber")
                .When(vm => isEmployee && !setting.SmsAllowInternationalNumber && !string.IsNullOrEmpty(vm.WorkPhoneNumber));
        }
    }
}
