/*
 * Data source for HierarchicalGuidDataBuilder, which uses identity lookup, the root-level list and
 * per-identity child lists. A lookup by code is also declared.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Data
{
    public interface IHierarchicalGuidDataAccess
    {
        HierarchicalGuidEntity GetHierarchicalGuidEntityByCode(string code);

        HierarchicalGuidEntity GetHierarchicalGuidEntityByIdentity(string entityIdentity);

        List<HierarchicalGuidData> GetHierarchicalGuidDataRoot();

        List<HierarchicalGuidData> GetHierarchicalGuidDataChildren(string entityIdentity);
    }
}
