/*
 * Exception that holds a message template and its format arguments. Formatting is done each time
 * Message is read. The one-string constructor passes its text to
 * ParamsExceptionConverter.ParseMessage to fill the instance, and ToString returns the converter's
 * text. SourceTypeException swaps the [SourceType] placeholder into the formatted message.
 */
using System; 
using System.Text;


namespace Melvolin.Core.Exceptions
{
    public class ParamsException : Exception 
    {
        private string name = string.Empty;

        public string Name
        {
            // A null or empty name is replaced with the runtime type's full name on first read, so
            // subclasses are named after themselves.
            get
            {
                if (string.IsNullOrEmpty(name))
                    name = this.GetType().FullName;
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The raw template also goes to Exception's own message, but the Message override below
        /// hides it.
        /// </summary>
        public ParamsException(string message, params object[] parameters) : base(message)
        {
            this.Parameters = parameters;
            this.DefaultMessage = message;
        }

        /// <summary>
        /// Chains to the template constructor with a null argument array, so DefaultMessage first
        /// holds the whole text before ParseMessage reads it into this instance.
        /// </summary>
        public ParamsException(string charSeparated)
            : this(charSeparated, null)
        {
            ParamsExceptionConverter.ParseMessage(charSeparated, this);
        }

        public virtual string DefaultMessage { get; set; }
        public object[] Parameters { get; set; }


        public override string Message
        {
            get
            {
                // Without parameters (none given, or an empty list) the message is returned
                // unformatted, so braces in it stay literal.
                if (Parameters != null && Parameters.Length > 0)
                {
                    // A placeholder index past the end of Parameters makes string.Format throw
                    // FormatException.
                    return string.Format(this.DefaultMessage, this.Parameters);
                }
                return this.DefaultMessage;
            }

        }

        public override string ToString()
        {
            return  ParamsExceptionConverter.Convert(this);
        }
    }

    public abstract class SourceTypeException : ParamsException
    {
        public SourceTypeException(string sourceType, string message, params object[] parameters ) : base(message, parameters) 
        {
            this.SourceType = sourceType;
        }


        public string SourceType { get; set; }

        /// <summary>
        /// The replacement runs after formatting, so a placeholder inside an argument is replaced
        /// too. If SourceType is null, the placeholder is removed.
        /// </summary>
        public override string Message
        {
            get
            {
                return base.Message.Replace("[SourceType]", this.SourceType);
            }
        }
    }
}
