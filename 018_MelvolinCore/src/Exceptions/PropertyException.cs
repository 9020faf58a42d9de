/*
 * Base exception for an error about one field of a source type. It stores the field name and
 * substitutes it for each [SourceField] placeholder whenever Message is read.
 */
using System;

namespace Melvolin.Core.Exceptions
{
    /// <summary>
    /// All Property exceptions must inherit from this class.
    /// </summary>
    public abstract class PropertyException : SourceTypeException
    {
        public string SourceField { get; set; }

        public PropertyException(string message, string sourceType, string sourceField, params object[] parameters)
            : base(sourceType, message, parameters)
        {
            SourceField = sourceField; 
        }

        public override string Message
        {
            get
            {
                // A null SourceField simply removes the placeholders.
                return base.Message.Replace("[SourceField]", SourceField);
            }
        }
    }
}
