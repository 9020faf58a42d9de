/*
 * Exceptions for failed insert, update, save and delete operations, generic over the source entity
 * type. Each one passes a message with a [SourceType] placeholder and the type's full name to
 * SourceTypeException, so for a type My.Data.Order, Message reads "Could not Insert data on
 * My.Data.Order.".
 */
using System;
using System.Linq;

using Melvolin.Core.Exceptions;

namespace Melvolin.Core.Data
{
    public class DataException<TSource> : SourceTypeException
    {
        /// <summary>
        /// The underlying failure is kept here rather than in Exception.InnerException, which these
        /// constructors never set.
        /// </summary>
        public Exception BaseException { get; internal set; }

        public DataException(string message, Exception dataInnerException, params object[] parameters)
            : base(typeof(TSource).FullName, message, parameters)
        {
            this.BaseException = dataInnerException;
        }
    }

    public class InsertDataException<TSource> : DataException<TSource>
    {
        /// <summary>
        /// The literal null reaches the params array as a null array, so Parameters is null and
        /// Message returns the template without formatting.
        /// </summary>
        public InsertDataException(Exception innerException)
            : base("Could not Insert data on [SourceType].", innerException, null)
        {

        }
    }

    public class UpdateDataException<TSource> : DataException<TSource>
    {
        public UpdateDataException(Exception innerException)
            : base("Could not Update data on [SourceType].", innerException, null)
        {

        }
    }

    public class SaveDataException<TSource> : DataException<TSource>
    {
        public SaveDataException(Exception innerException)
            : base("Could not Save data on [SourceType].", innerException, null)
        {

        }
    }

    public class DeleteDataException<TSource> : DataException<TSource>
    {
        public DeleteDataException(Exception innerException)
            : base("Could not delete data from [SourceType], there are other data that depends on this record. ", innerException, null)
        {

        }
    }
}
