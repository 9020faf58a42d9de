using System;
using System.Collections.Generic;
using System.Linq;
using Melvolin.Core.Data;
using Melvolin.Core.Exceptions;
using Melvolin.Core.Extensions;
using Melvolin.Core.InversionOfControl;
using Melvolin.Core.Reflection;
using Melvolin.Core.Reflection.Enumerators;
using Melvolin.Core.Rules;
using Melvolin.Core.Serialization;
using Melvolin.Core.Validation;
using Xunit;

namespace Backend.Tests
{
    public class Person
    {
        /// <summary>
        /// Name and City carry Required, in that order, which the AttributeManager test expects.
        /// </summary>
        [Required]
        public string Name { get; set; }
        [Required]
        public string City { get; set; }
        public int Age { get; set; }
        public string Greet(string other) { return "Hi " + other + ", I am " + Name; }
    }

    public class Shape
    {
        [Required]
        public virtual string Label { get; set; }
    }

    public class Square : Shape
    {
        /// <summary>
        /// The override has no attribute of its own; the tests expect Label still to count as
        /// Required, from Shape.
        /// </summary>
        public override string Label { get; set; }
    }

    public class RequiredPropertyException : PropertyException
    {
        public RequiredPropertyException(string sourceType, string sourceField)
            : base("[SourceField] is required on [SourceType]", sourceType, sourceField) { }
    }

    public class RequiredAttribute : ValidationAttribute, IValidation
    {
        public void Validate(object value, string propertyName, string className)
        {
            // Only null fails; an empty string passes.
            if (value == null)
                throw new RequiredPropertyException(className, propertyName);
        }
    }

    public class MinimumAgeRule : IRule
    {
        private readonly Person person;
        public MinimumAgeRule(Person person) { this.person = person; }
        public bool IsValid() { return person.Age >= 18; }
        /// <summary>
        /// {0} and {1} are filled in order: age 12 gives "Age 12 is under 18".
        /// </summary>
        public ParamsException Error { get { return new ParamsException("Age {0} is under {1}", person.Age, 18); } }
    }

    public class SampleContext { public string Name { get { return "sample"; } } }

    public interface IClock { DateTime Now { get; } }
    public abstract class ClockBase : IClock { public abstract DateTime Now { get; } }
    /// <summary>
    /// Now is fixed, so the year, month and day in the expected texts never change.
    /// </summary>
    public class FixedClock : IClock { public DateTime Now { get { return new DateTime(2020, 1, 2); } } }
    public interface IFormatter { string Format(string text); }
    public class UpperFormatter : IFormatter { public string Format(string text) { return text.ToUpperInvariant(); } }
    public interface IGreetingService { string Greet(); }
    public class GreetingService : IGreetingService
    {
        private readonly IClock clock;
        public GreetingService(IClock clock) { this.clock = clock; }
        /// <summary>
        /// ObjectFactory fills both from the configuration entries greeting and formatterType; the
        /// tests expect "HELLO" from them.
        /// </summary>
        [FindInConfig("greeting", typeof(string))]
        public string Greeting { get; set; }
        [InstanceTypeFromConfig("formatterType")]
        public IFormatter Formatter { get; set; }
        public string Greet() { return Formatter.Format(Greeting) + " " + clock.Now.Year; }
    }

    // IClock and IFormatter at both constructor positions, and IClock as a property of both.
    public interface IStamp { string Text(); }
    public class Stamp : IStamp
    {
        private readonly IFormatter formatter;
        private readonly IClock clock;
        public Stamp(IFormatter formatter, IClock clock) { this.formatter = formatter; this.clock = clock; }
        public IClock Clock { get; set; }
        /// <summary>
        /// Year comes from the constructor's clock and Month from the property, so "STAMP 2020 1"
        /// needs both injected.
        /// </summary>
        public string Text() { return formatter.Format("stamp") + " " + clock.Now.Year + " " + Clock.Now.Month; }
    }
    public interface IBanner { string Text(); }
    public class Banner : IBanner
    {
        private readonly IClock clock;
        private readonly IFormatter formatter;
        public Banner(IClock clock, IFormatter formatter) { this.clock = clock; this.formatter = formatter; }
        public IClock Clock { get; set; }
        /// <summary>
        /// Same as Stamp with the constructor order reversed; Day gives the 2 in "BANNER 2020 2".
        /// </summary>
        public string Text() { return formatter.Format("banner") + " " + clock.Now.Year + " " + Clock.Now.Day; }
    }

    // Two implementations that depend on each other's interfaces.
    public interface IPing { IPong Pong { get; } }
    public class Ping : IPing { public IPong Pong { get; set; } }
    public interface IPong { IPing Ping { get; } }
    public class Pong : IPong { public IPing Ping { get; set; } }

    public class CoreTests
    {
        [Fact]
        public void CustomReflectionGetsSetsExecutesAndCreatesByName()
        {
            var person = (Person)CustomReflection.InstanciateObjectFromAssembly("Backend.Tests.Person, Backend.Tests");
            CustomReflection.SetValue(person, "Name", "Ana");
            // A property that does not exist is skipped without an error.
            CustomReflection.SetValue(person, "Missing", "ignored");

            Assert.Equal("Ana", CustomReflection.GetValue(person, "Name"));
            Assert.True(CustomReflection.HasProperty(person, "Age"));
            Assert.Equal("Hi Bob, I am Ana", CustomReflection.ExecuteMethod(person, "Bob", "Greet"));
            // A method that does not exist throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => CustomReflection.ExecuteMethod(person, null, "Nothing"));
            // There is no conversion: a string for an int property throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => CustomReflection.SetValue(person, "Age", "old"));
            // Without ", assembly" the name has no second part, which throws
            // IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => CustomReflection.InstanciateObjectFromAssembly("Backend.Tests.Person"));
            // InstanciateObject takes the class name alone.
            Assert.IsType<Person>(CustomReflection.InstanciateObject("Backend.Tests.Person"));
            // An unknown class gives NullReferenceException.
            Assert.Throws<NullReferenceException>(() => CommonFactory.Create<Person>("Backend.Tests.Nobody, Backend.Tests"));
        }

        [Fact]
        public void AttributeManagerPropertyNameReaderAndTypeFullName()
        {
            Assert.Equal(new[] { "Name", "City" }, AttributeManager<RequiredAttribute>.Properties(typeof(Person)));
            Assert.Equal("Name", AttributeManager<RequiredAttribute>.GetProperty(typeof(Person)).Name);
            // No Required property matches these arguments, so the result is null.
            Assert.Null(AttributeManager<RequiredAttribute>.GetProperty(typeof(Person), "Message", "x"));
            Assert.Equal(new[] { "Label" }, AttributeManager<RequiredAttribute>.Properties(typeof(Square)));
            Assert.Equal("Age", PropertyNameReader.Get<Person>(p => p.Age));
            // A method call gives the method's name as well.
            Assert.Equal("Greet", PropertyNameReader.Get<Person>(p => p.Greet("x")));

            var typeName = new TypeFullName("Backend.Tests.Person, Backend.Tests");
            Assert.Equal("Backend.Tests.Person", typeName.ClassName);
            // The assembly part gains ".dll".
            Assert.Equal("Backend.Tests.dll", typeName.AssemblyFileName);
            // A name without a comma throws IndexOutOfRangeException, as in CustomReflection.
            Assert.Throws<IndexOutOfRangeException>(() => new TypeFullName("NoAssembly"));
        }

        [Fact]
        public void DataContextFactoryCreatesTheConfiguredClass()
        {
            Assert.Equal("sample", DataContextFactory.GetInstance<SampleContext>("tests", "SampleContext").Name);
            // An unknown configuration name throws MissingFieldException.
            Assert.Throws<MissingFieldException>(() => DataContextFactory.GetInstance<SampleContext>("unknown", "SampleContext"));
        }

        [Fact]
        public void ObjectFactoryInjectsConstructorAndProperties()
        {
            var factory = new ObjectFactory();
            // false asks for a new instance; the default returns the one the factory keeps, as the
            // asserts below show.
            var fresh = factory.GetInstance<IGreetingService>(false);
            var service = factory.GetInstance<IGreetingService>();

            Assert.Equal("HELLO 2020", fresh.Greet());
            Assert.Equal("HELLO 2020", service.Greet());
            Assert.NotSame(service, factory.GetInstance<IGreetingService>(false));
            Assert.Same(service, factory.GetInstance<IGreetingService>());

            Assert.Equal("STAMP 2020 1", factory.GetInstance<IStamp>(false).Text());
            Assert.Equal("BANNER 2020 2", factory.GetInstance<IBanner>(false).Text());
            // Asked again after IBanner: resolving the reversed constructor order leaves IStamp's
            // result unchanged.
            Assert.Equal("STAMP 2020 1", factory.GetInstance<IStamp>(false).Text());

            var ping = factory.GetInstance<IPing>();
            // A kept IPing closes its cycle: the Pong it gets holds the same Ping.
            Assert.Same(ping, ping.Pong.Ping);
            // A fresh IPing cannot close the cycle and throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => factory.GetInstance<IPing>(false));
        }

        [Fact]
        public void ValidatorsCollectPropertyAndParamsExceptions()
        {
            var person = new Person { City = "Lima", Age = 12 };

            var invalid = AttributeValidator.InvalidProperties(person);
            // Only Name is null; City is set and Age has no Required, so there is one error.
            Assert.Equal("Name is required on Backend.Tests.Person", Assert.Single(invalid).Message);
            Assert.Single(AttributeValidator.InvalidProperty(person, "Name"));
            Assert.Empty(AttributeValidator.InvalidProperty(person, "City"));
            // A new Square's Label is null and fails through the Required inherited from Shape.
            Assert.Single(AttributeValidator.InvalidProperties(new Square()));

            var errors = RuleValidator.Validate(new List<IRule> { new MinimumAgeRule(person) });
            Assert.Equal("Age 12 is under 18", Assert.Single(errors).Message);
        }

        [Fact]
        public void ParamsExceptionsRoundTripThroughText()
        {
            // ToString writes the exception as text that this constructor parses back into its
            // name and filled message.
            var single = new ParamsException(new ParamsException("Field {0} is wrong", "Name").ToString());
            Assert.Equal("Melvolin.Core.Exceptions.ParamsException", single.Name);
            Assert.Equal("Field Name is wrong", single.Message);

            var global = new GlobalException(new List<ParamsException>
            {
                new ParamsException("first"),
                new RequiredPropertyException("Shop", "Code")
            });
            // ParseToList gives the exceptions of the global message back in order, each with its
            // type name.
            var parsed = ParamsExceptionConverter.ParseToList(global.Message);

            Assert.Equal(new[] { "Melvolin.Core.Exceptions.ParamsException", "Backend.Tests.RequiredPropertyException" }, parsed.Select(e => e.Name));
            Assert.Equal(new[] { "first", "Code is required on Shop" }, parsed.Select(e => e.Message));
        }

        /// <summary>
        /// A fixed tree: A(1) with 3 and 4, 3 with 5, and B(2) alone.
        /// </summary>
        private class IdTree : IHierarchicalIdDataAccess
        {
            private readonly List<HierarchicalIdEntity> all = new List<HierarchicalIdEntity>
            {
                new HierarchicalIdEntity { Id = 1, Name = "A" }, new HierarchicalIdEntity { Id = 2, Name = "B" },
                new HierarchicalIdEntity { Id = 3, ParentId = 1 }, new HierarchicalIdEntity { Id = 4, ParentId = 1 },
                new HierarchicalIdEntity { Id = 5, ParentId = 3 }
            };
            /// <summary>
            /// Roots have ParentId 0, the default of an entity that sets no parent.
            /// </summary>
            private List<HierarchicalIdData> Nodes(int parent) { return all.Where(e => e.ParentId == parent).Select(e => new HierarchicalIdData { HierarchicalIdEntity = e }).ToList(); }
            public HierarchicalIdEntity GetHierarchicalIdEntityByCode(string code) { return null; }
            public HierarchicalIdEntity GetHierarchicalIdEntityById(int entityId) { return all.Single(e => e.Id == entityId); }
            public List<HierarchicalIdData> GetHierarchicalIdDataRoot() { return Nodes(0); }
            public List<HierarchicalIdData> GetHierarchicalIdDataChildren(int entityId) { return Nodes(entityId); }
        }

        [Fact]
        public void HierarchicalIdBuilderExpandsTheBranchDownToTheEntity()
        {
            var tree = new IdTree();
            var roots = HierarchicalIdDataBuilder.GetHierarchy(tree.GetHierarchicalIdEntityById(5), tree);

            // All roots come back, but only the branch down to 5, through 1 and then 3, is
            // expanded.
            Assert.Equal(new[] { 1, 2 }, roots.Select(r => r.HierarchicalIdEntity.Id));
            Assert.Equal(new[] { 3, 4 }, roots[0].Items.Select(r => r.HierarchicalIdEntity.Id));
            Assert.Equal(5, Assert.Single(roots[0].Items[0].Items).HierarchicalIdEntity.Id);
            Assert.Empty(roots[0].Items[1].Items);
            Assert.Empty(roots[1].Items);
        }

        private class GuidTree : IHierarchicalGuidDataAccess
        {
            private readonly List<HierarchicalGuidEntity> all = new List<HierarchicalGuidEntity>
            {
                new HierarchicalGuidEntity { Identity = "a" }, new HierarchicalGuidEntity { Identity = "b" },
                new HierarchicalGuidEntity { Identity = "a1", ParentIdentity = "a" }, new HierarchicalGuidEntity { Identity = "a2", ParentIdentity = "a" }
            };
            /// <summary>
            /// Roots have a null parent identity.
            /// </summary>
            private List<HierarchicalGuidData> Nodes(string parent) { return all.Where(e => e.ParentIdentity == parent).Select(e => new HierarchicalGuidData { HierarchicalGuidEntity = e }).ToList(); }
            public HierarchicalGuidEntity GetHierarchicalGuidEntityByCode(string code) { return null; }
            public HierarchicalGuidEntity GetHierarchicalGuidEntityByIdentity(string identity) { return all.Single(e => e.Identity == identity); }
            public List<HierarchicalGuidData> GetHierarchicalGuidDataRoot() { return Nodes(null); }
            public List<HierarchicalGuidData> GetHierarchicalGuidDataChildren(string identity) { return Nodes(identity); }
        }

        [Fact]
        public void HierarchicalGuidBuilderExpandsTheBranchDownToTheEntity()
        {
            var tree = new GuidTree();
            var roots = HierarchicalGuidDataBuilder.GetHierarchy(tree.GetHierarchicalGuidEntityByIdentity("a2"), tree);

            Assert.Equal(new[] { "a", "b" }, roots.Select(r => r.HierarchicalGuidEntity.Identity));
            // a2 is under a, so a's children load and b stays unexpanded.
            Assert.Equal(new[] { "a1", "a2" }, roots[0].Items.Select(r => r.HierarchicalGuidEntity.Identity));
            Assert.Empty(roots[1].Items);
        }

        [Fact]
        public void TokenDictionaryAndWildcardsKeepTheirText()
        {
            var token = new TokenDictionary { { "user", "ana" }, { "filter", "a=b;c" } };
            var read = new TokenDictionary();
            // The value a=b;c holds the separators = and ; yet survives the round trip.
            read.Parse(token.ToString());
            Assert.Equal("a=b;c", read["filter"]);
            Assert.Equal("ana", read["user"]);

            var copy = new Dictionary<string, string> { { "user", "old" } };
            copy.CopyFrom(read);
            // CopyFrom overwrites a key that already exists.
            Assert.Equal("ana", copy["user"]);
            // A pair without = throws a plain Exception.
            Assert.Throws<Exception>(() => copy.Parse("novalue;"));

            // Matching ignores case by default; passing true makes it case-sensitive.
            Assert.True("report-2012.pdf".MatchWilcard("REPORT-*.pdf"));
            Assert.True("report.pdf".MatchWilcard("Report.PDF"));
            Assert.False("report.pdf".MatchWilcard("Report.PDF", true));
            // ? matches one character, but "." is literal, so X does not match it.
            Assert.False("reportXpdf".MatchWilcard("report.p?f"));
            // The whole text must match; a match inside it does not count.
            Assert.False("old-report-2012.pdf.bak".MatchWilcard("report-*.pdf"));
            // Regular-expression characters such as (, ) and + are taken literally.
            Assert.True("sales (2012)+.pdf".MatchWilcard("sales (*)+.pdf"));
        }

        [Fact]
        public void SerializerAndEnumDecoderRoundTrip()
        {
            var serializer = new GenericContractSerializer();
            // PagerRequest(3, 25) is page index 3 with 25 rows a page.
            var back = serializer.Deserialize<PagerRequest>(serializer.Serialize(new PagerRequest(3, 25)));
            Assert.Equal(3, back.PageIndex);
            Assert.Equal(25, back.RowsByPage);

            // 2 is Tuesday, as DayOfWeek counts from Sunday at 0.
            var handler = EnumDecoder.GetEnumHandler(typeof(DayOfWeek), 2);
            Assert.Equal("Tuesday", handler.Description);
            Assert.Equal("System.DayOfWeek.Tuesday", handler.Name);
            Assert.Equal(7, EnumDecoder.GetEnumFields(typeof(DayOfWeek)).Count);
            // A type that is not an enum throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => EnumDecoder.GetEnumFields(typeof(string)));
        }
    }
}
