/*
 * Expands the branch of the tree that leads to a given entity. It climbs ancestors through
 * ParentIdentity. For each ancestor it builds a node whose children come from the data access,
 * reusing the node built in the previous step where identities match and using bare nodes
 * elsewhere. The topmost node built is then swapped in for its match among the root-level nodes,
 * so only that one branch is expanded.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Data
{
    public class HierarchicalGuidDataBuilder
    {
        private IHierarchicalGuidDataAccess dataAccess;

        public HierarchicalGuidDataBuilder(IHierarchicalGuidDataAccess dataAccess)
        {
            this.dataAccess = dataAccess;
        }

        public List<HierarchicalGuidData> GetHierarchy(HierarchicalGuidEntity entity)
        {
            var finalEntity = entity;
            var childs = new List<HierarchicalGuidData>();
            var response = new List<HierarchicalGuidData>();
            var childData = new HierarchicalGuidData();

            // Each pass replaces finalEntity with its parent, so the loop stops at the first
            // ancestor whose ParentIdentity is null or empty.
            while (!string.IsNullOrEmpty(finalEntity.ParentIdentity))
            {
                finalEntity = dataAccess.GetHierarchicalGuidEntityByIdentity(finalEntity.ParentIdentity);
                childs = dataAccess.GetHierarchicalGuidDataChildren(finalEntity.Identity);

                var newChildData = new HierarchicalGuidData();
                newChildData.HierarchicalGuidEntity = finalEntity;

                foreach (var item in childs)
                {
                    // Siblings get fresh nodes holding only their entity, so their own children
                    // stay unloaded.
                    if (item.HierarchicalGuidEntity.Identity == childData.HierarchicalGuidEntity.Identity)
                        newChildData.AddChild(childData);
                    else
                        newChildData.AddChild(new HierarchicalGuidData { HierarchicalGuidEntity = item.HierarchicalGuidEntity });
                }

                childData = newChildData;
            }

            // Example: starting at B in the chain R > A > B, the loop builds A's node, then R's
            // node holding A's node. R's node then replaces R in this root list.
            var childsOfRoot = dataAccess.GetHierarchicalGuidDataRoot();

            foreach (var item in childsOfRoot)
            {
                var newCd = item;

                if (newCd.HierarchicalGuidEntity.Identity == childData.HierarchicalGuidEntity.Identity)
                    response.Add(childData);
                else
                    response.Add(newCd);
            }

            return response;
        }

        /// <summary>
        /// Builds a one-off builder for a single call.
        /// </summary>
        public static List<HierarchicalGuidData> GetHierarchy(HierarchicalGuidEntity entity, IHierarchicalGuidDataAccess dataAccess)
        {
            var builder = new HierarchicalGuidDataBuilder(dataAccess);
            return builder.GetHierarchy(entity);
        }
    }
}
