/*
 * Exceptions that gather a list of ParamsException instances. Message is built by
 * ParamsExceptionConverter.Convert from the whole list, so it always reflects the list's current
 * contents. The generic form restricts entries to a subtype T.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Melvolin.Core.Exceptions
{
    public class GlobalException : Exception
    {
        public List<ParamsException> Exceptions { get; private set; }

        public GlobalException()
        {
            this.Exceptions = new List<ParamsException>();
        }

        /// <summary>
        /// Stores the given list itself, so entries added to it later show up in Message.
        /// </summary>
        public GlobalException(List<ParamsException> exceptions) 
        {
            this.Exceptions = exceptions;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the list exists before the single exception
        /// is added.
        /// </summary>
        public GlobalException(ParamsException paramsException) : this()
        {
            this.Exceptions.Add(paramsException);
        }

        public override string Message
        {
            get { return ParamsExceptionConverter.Convert(this.Exceptions); }
        }
    }

    public class GlobalException<T> : Exception
        where T : ParamsException
    {
        public List<T> Exceptions { get; private set; }
        /// <summary>
        /// Unlike the non-generic class, this leaves Exceptions null, and Message then passes null
        /// to the converter.
        /// </summary>
        public GlobalException() { }

        public GlobalException(List<T> exceptions)
        {
            this.Exceptions = exceptions;
        }

        public override string Message
        {
            get
            {
                return ParamsExceptionConverter.Convert(this.Exceptions);
            }
        }
    }
}
