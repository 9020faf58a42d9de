namespace Melvolin.Core.Validation
{
    /// <summary>
    /// Validates one property value, identified by class name and property name.
    /// </summary>
    public interface IValidation
    {
        /// <summary>
        /// Validates a property based on the input value and defined validation criteria
        /// </summary>
        /// <param name="value">Value to validate</param>
        /// <param name="propertyName">Property name beign validated</param>
        /// <param name="className">Class that holds the property</param>
        void Validate(object value, string propertyName, string className);
    }
}
