namespace Melvolin.Core.Rules
{
    /// <summary>
    /// Rule bound to a single property of Source, looked up by name.
    /// </summary>
    public interface IPropertyRule : IRule
    {
        /// <summary>
        /// Gets/sets the object which is being validated by the rule.
        /// </summary>
        object Source { get; set; }

        /// <summary>
        /// Gets/sets the property name which is being validated by the rule.
        /// </summary>
        string PropertyName { get; set; }
    }
}
