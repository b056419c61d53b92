using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Services;

/// <summary>
/// Validation attribute that checks whether a property contains a valid GUID string.
/// </summary>
public class IsGuidAttribute : ValidationAttribute
{
    /// <summary>
    /// Validates that the supplied property value is a GUID string.
    /// </summary>
    /// <param name="value">The property value to validate.</param>
    /// <param name="validationContext">Provides context for the current validation operation.</param>
    /// <returns>
    /// <see cref="ValidationResult.Success"/> when the value is a valid GUID; otherwise, a validation error.
    /// </returns>
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        // Non-string values, including null, fail, so this attribute also makes the property
        // required.
        if (value is string guidString && Guid.TryParse(guidString, out _))
        {
            return ValidationResult.Success;
        }

        // The message uses the display name from the validation context.
        return new ValidationResult($"{validationContext.DisplayName} must be a valid GUID.");
    }
}
