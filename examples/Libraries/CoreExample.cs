/*
 * Shows several core helpers in turn. It creates a PagerRequest from its type and assembly name,
 * then sets and reads its RowsByPage by property name. It then serializes the request with
 * GenericContractSerializer, prints a TokenDictionary and matches a file name against a wildcard
 * pattern.
 */
using System;
using Melvolin.Core.Extensions;
using Melvolin.Core.Reflection;
using Melvolin.Core.Serialization;
using Melvolin.Core.Data;

namespace Examples
{
    public static class CoreExample
    {
        public static void Run()
        {
            // The string gives the type name, then its assembly name. The cast throws if the
            // object created is not a PagerRequest.
            var request = (PagerRequest)CustomReflection.InstanciateObjectFromAssembly("Melvolin.Core.Data.PagerRequest, Melvolin.Core");
            CustomReflection.SetValue(request, "RowsByPage", 25);
            Console.WriteLine("created by name: PagerRequest, RowsByPage = " + CustomReflection.GetValue(request, "RowsByPage"));

            var xml = new GenericContractSerializer().Serialize(request);
            Console.WriteLine("serialized: " + xml);

            var token = new TokenDictionary { { "user", "ana" }, { "filter", "a=b;c" } };
            Console.WriteLine("token string: " + token);
            Console.WriteLine("\"report-2012.pdf\" matches \"report-*.pdf\": " + "report-2012.pdf".MatchWilcard("report-*.pdf"));
        }
    }
}
