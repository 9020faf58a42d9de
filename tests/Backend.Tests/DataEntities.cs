/*
 * Declares the entities the data and reporting tests store or project into, with virtual members
 * wherever NHibernate loads the type, plus a context class taken from the aliased data-access
 * assembly and a FluentNHibernate map. The assembly attribute runs all test classes one after
 * another, because they share static state such as the session manager's instance, environment
 * variables and one database.
 */
extern alias DataAccess015;
using System;
using System.Xml;
using FluentNHibernate.Mapping;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    public class Customer
    {
        public virtual int Id { get; set; }
        [Required]
        public virtual string Name { get; set; }
        public virtual int? Rank { get; set; }
        public virtual DateTime? Since { get; set; }
    }

    /// <summary>
    /// Plain target for projections: BeanResultList and ScalarList fill these properties from query
    /// columns aliased Name and Rank.
    /// </summary>
    public class CustomerLite
    {
        public string Name { get; set; }
        public int? Rank { get; set; }
    }

    public class Tag
    {
        public virtual string Id { get; set; }
        public virtual string Label { get; set; }
    }

    public class Document
    {
        public virtual int Id { get; set; }
        public virtual XmlDocument Content { get; set; }
    }

    public class ShopContext : DataAccess015::Braradex.DataAccess.EF.EFDBContext { }
}

namespace Backend.Tests.Fluent
{
    public class FluentItem
    {
        public virtual int Id { get; set; }
        public virtual string Title { get; set; }
    }

    public class FluentItemMap : ClassMap<FluentItem>
    {
        public FluentItemMap()
        {
            Table("fluent_item");
            Id(x => x.Id).GeneratedBy.Native();
            Map(x => x.Title).Length(20).Not.Nullable();
        }
    }
}
