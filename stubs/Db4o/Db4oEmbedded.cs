// Stand-in for db4o's embedded object database: only the members the code calls. A container
// loads every object stored in its file when it opens, and writes them all back when it closes,
// each as the XML of its public properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Db4objects.Db4o
{
    public interface IEmbeddedConfiguration
    {
    }

    public interface IObjectSet : IEnumerable
    {
    }

    public interface IObjectContainer
    {
        void Store(object obj);

        void Delete(object obj);

        IObjectSet QueryByExample(object template);

        IList<T> Query<T>(Type extent);

        bool Close();
    }

    public static class Db4oEmbedded
    {
        public static IEmbeddedConfiguration NewConfiguration()
        {
            return new EmbeddedConfiguration();
        }

        public static IObjectContainer OpenFile(IEmbeddedConfiguration config, string databaseFileName)
        {
            return new FileObjectContainer(databaseFileName);
        }

        private class EmbeddedConfiguration : IEmbeddedConfiguration
        {
        }
    }

    internal class ObjectSet : List<object>, IObjectSet
    {
        public ObjectSet(IEnumerable<object> items) : base(items)
        {
        }
    }

    internal class FileObjectContainer : IObjectContainer
    {
        private readonly string fileName;
        private readonly List<object> objects = new List<object>();

        public FileObjectContainer(string fileName)
        {
            this.fileName = fileName;
            if (!File.Exists(fileName))
                return;
            foreach (XElement item in XElement.Load(fileName).Elements("object"))
            {
                var type = Type.GetType((string)item.Attribute("type"), true);
                objects.Add(new XmlSerializer(type).Deserialize(item.Elements().First().CreateReader()));
            }
        }

        public void Store(object obj)
        {
            if (!objects.Contains(obj))
                objects.Add(obj);
        }

        public void Delete(object obj)
        {
            objects.Remove(obj);
        }

        /// <summary>
        /// A Type asks for all the objects of that type. An object asks for the objects of its
        /// type whose properties equal those of its properties that are not left at their defaults.
        /// </summary>
        public IObjectSet QueryByExample(object template)
        {
            var type = template as Type;
            if (type != null)
                return new ObjectSet(objects.Where(type.IsInstanceOfType));
            var given = template.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => new { Property = p, Value = p.GetValue(template, null) })
                .Where(v => v.Value != null && !v.Value.Equals(v.Property.PropertyType.IsValueType ? Activator.CreateInstance(v.Property.PropertyType) : null))
                .ToList();
            return new ObjectSet(objects.Where(o => template.GetType().IsInstanceOfType(o) && given.All(v => Equals(v.Property.GetValue(o, null), v.Value))));
        }

        public IList<T> Query<T>(Type extent)
        {
            return objects.Where(extent.IsInstanceOfType).Cast<T>().ToList();
        }

        public bool Close()
        {
            var root = new XElement("objects");
            foreach (var obj in objects)
            {
                var content = new XDocument();
                using (var writer = content.CreateWriter())
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                root.Add(new XElement("object", new XAttribute("type", obj.GetType().AssemblyQualifiedName), content.Root));
            }
            root.Save(fileName);
            return true;
        }
    }
}
