namespace Melvolin.Core.Validation
{
    /// <summary>
    /// Represents a generic validation item
    /// </summary>
    public interface IValidationItem
    {
        /// <summary>
        /// ClassName and PropertyName identify the property that this item validates.
        /// </summary>
        string ClassName { get; set; }

        string PropertyName { get; set; }

        string Message { get; set; }

        string Value { get; set; }

        bool IsValid(object value);
    }
}
