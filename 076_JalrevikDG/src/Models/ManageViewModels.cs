/*
 * Account-management view models for listing current and other external logins, a two-factor
 * purpose, setting or changing a password, adding and verifying a phone number, and choosing a
 * two-factor provider. Validation is declared with data-annotation attributes that MVC model
 * binding checks.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security;

namespace Jalrevik.DG.Models
{
    public class ManageLoginsViewModel
    {
        public IList<UserLoginInfo> CurrentLogins { get; set; }
        public IList<AuthenticationDescription> OtherLogins { get; set; }
    }

    public class FactorViewModel
    {
        public string Purpose { get; set; }
    }


    public class SetPasswordViewModel
    {
        /// <summary>
        /// In the message, {0} is the display name and {2} is MinimumLength, so it reads "The New
        /// password must be at least 6 characters long."
        /// </summary>
        [Required]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        [DataType(DataType.Password)]
        [Display(Name = "New password")]
        public string NewPassword { get; set; }

        /// <summary>
        /// Both System.Web.Mvc and DataAnnotations define CompareAttribute, so the full name avoids
        /// an ambiguous reference. Although not Required, a confirmation left empty fails the
        /// comparison whenever NewPassword is set.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "Confirm new password")]
        [System.ComponentModel.DataAnnotations.Compare("NewPassword", ErrorMessage = "The new password and confirmation password do not match.")]
        public string ConfirmPassword { get; set; }
    }

    public class ChangePasswordViewModel
    {
        /// <summary>
        /// Labels and messages come from the General resource class, so their text follows the
        /// current UI culture.
        /// </summary>
        [Required]
        [DataType(DataType.Password)]
        [System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(Jalrevik.DG.App_GlobalResources.General), 
            Name = "CurrentPassword")]
        public string OldPassword { get; set; }

        /// <summary>
        /// This minimum is 1, while SetPasswordViewModel requires 6.
        /// </summary>
        [Required]
        [StringLength(100, ErrorMessageResourceType = typeof(Jalrevik.DG.App_GlobalResources.General), 
            ErrorMessageResourceName = "PasswordLength", MinimumLength = 1)]
        [DataType(DataType.Password)]
        [System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(Jalrevik.DG.App_GlobalResources.General), 
            Name = "NewPassword")]
        public string NewPassword { get; set; }

        [DataType(DataType.Password)]
        [System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(Jalrevik.DG.App_GlobalResources.General), 
            Name = "ConfirmNewPassword")]
        [System.ComponentModel.DataAnnotations.Compare("NewPassword", ErrorMessageResourceType = typeof(Jalrevik.DG.App_GlobalResources.General), 
            ErrorMessageResourceName = "PasswordDoNotMatch")]
        public string ConfirmPassword { get; set; }
    }

    public class AddPhoneNumberViewModel
    {
        [Required]
        [Phone]
        [Display(Name = "Phone Number")]
        public string Number { get; set; }
    }

    public class VerifyPhoneNumberViewModel
    {
        [Required]
        [Display(Name = "Code")]
        public string Code { get; set; }

        [Required]
        [Phone]
        [Display(Name = "Phone Number")]
        public string PhoneNumber { get; set; }
    }

    public class ConfigureTwoFactorViewModel
    {
        public string SelectedProvider { get; set; }
        /// <summary>
        /// Uses MVC's SelectListItem, so the providers can feed a dropdown helper directly.
        /// </summary>
        public ICollection<SelectListItem> Providers { get; set; }
    }
}
