using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using Melvolin.Core.BindExtensions;

namespace Melvolin.Core.Reflection.Enumerators
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    [DataContract(Name = "EnumHandler", Namespace = "http://schemas.datacontract.org/2004/07/Melvolin.Core.Reflection.Enumerators")]
    [KnownType(typeof(EnumHandler))]
    public class EnumHandler : Bindable
    {
        private int enumId;
        private string description;
        private string name;

        [DataMember]
        public int EnumId
        {
            get { return this.enumId; }
            set
            {
                this.enumId = value;
                this.RaisePropertyChanged(p => p.EnumId);
            }
        }

        [DataMember]
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.RaisePropertyChanged(p => p.Name);
            }
        }

        [DataMember]
        public string Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                this.RaisePropertyChanged(p => p.Description);
            }
        }

		public override string ToString ()
		{
			return Description;
		}
    }
}
