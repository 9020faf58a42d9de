using Melvolin.Core.Exceptions;

namespace Melvolin.Core.Rules
{
    /// <summary>
    /// Error is meaningful only after IsValid has returned false.
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// Method to be used in order to validate the object based on the rule implementation.
        /// </summary>
        /// <returns>True if the object is validated successfully against the given rule.</returns>
        bool IsValid();

        /// <summary>
        /// To be used for getting information, if any, once the object was validated and it is not valid.
        /// In that case it contains a detailed error information about the non-compliance and where it was found.
        /// </summary>
        /// <returns>Error information.</returns>
        ParamsException Error { get; }
    }
}
