/*
 * Same lookups as the Guid variant, keyed by int id: by code, by id, root-level nodes and a node's
 * children.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Data
{
    public interface IHierarchicalIdDataAccess
    {
        HierarchicalIdEntity GetHierarchicalIdEntityByCode(string code);

        HierarchicalIdEntity GetHierarchicalIdEntityById(int entityId);

        List<HierarchicalIdData> GetHierarchicalIdDataRoot();

        List<HierarchicalIdData> GetHierarchicalIdDataChildren(int entityId);
    }
}
