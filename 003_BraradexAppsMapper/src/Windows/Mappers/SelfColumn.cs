/*
 * Holds an SMO column together with a foreign key and one of that key's columns, as a plain
 * container with no logic of its own.
 */
using System.Windows;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Braradex.Apps.Mapper.Windows.Mappers
{
    public class SelfColumn
    {
        /// <summary>
        /// Each of these three fields stays null until its property is set.
        /// </summary>
        Microsoft.SqlServer.Management.Smo.Column _Column;
        Microsoft.SqlServer.Management.Smo.ForeignKey _ForeignKey;
        Microsoft.SqlServer.Management.Smo.ForeignKeyColumn _ForeignKeyColumn;

        /// <summary>
        /// The setters store values without checks, so nothing ties the three objects to one
        /// another.
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.Column Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        public Microsoft.SqlServer.Management.Smo.ForeignKey ForeignKey
        {
            get { return _ForeignKey; }
            set { _ForeignKey = value; }
        }

        public Microsoft.SqlServer.Management.Smo.ForeignKeyColumn ForeignKeyColumn
        {
            get { return _ForeignKeyColumn; }
            set { _ForeignKeyColumn = value; }
        }                  
    }
}
