namespace Melvolin.Core.BindExtensions
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    /// <summary>
    /// This class is here for general use, and can be plugged into other class as base type.
    /// Methods implemented here, are very handy to info binders when the class instance has changed.
    /// This class can also make a shallow copy of its instance.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "Bindable", Namespace = "http://schemas.datacontract.org/2004/07/Melvolin.Core.Shared")]
    [System.Diagnostics.DebuggerStepThrough]
    [KnownType(typeof(Bindable))]
    public abstract class Bindable : INotifyPropertyChanged, ICloneable
    {
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var originalHandler = this.propertyChanged;
                PropertyChangedEventHandler weHandleIt;
                do
                {
                    weHandleIt = originalHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Combine(weHandleIt, value);
                    originalHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, weHandleIt);
                }
                while (originalHandler != weHandleIt);
            }
            remove
            {
                var originalHandler = this.propertyChanged;
                PropertyChangedEventHandler weHandleIt;
                do
                {
                    weHandleIt = originalHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Remove(weHandleIt, value);
                    originalHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, newHandler, weHandleIt);
                }
                while (originalHandler != weHandleIt);
            }
        }

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.propertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


        public object Clone()
        {
            return MemberwiseClone();
        }

    }
}
