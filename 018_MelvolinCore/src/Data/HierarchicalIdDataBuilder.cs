/*
 * Builds a tree that is expanded only along the path from a given entity up to its root.
 * GetHierarchy climbs parent by parent through the data access. At each level it makes a node for
 * the parent holding its children, and the child on the path is replaced by the subtree built one
 * level below. The root list is then fetched, and the root on that path is swapped for the built
 * subtree. For example, with C under B under A, it builds B with its children, then A with that B
 * node in place, and returns the roots with A replaced.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Data
{
    public class HierarchicalIdDataBuilder
    {
        private IHierarchicalIdDataAccess dataAccess;

        public HierarchicalIdDataBuilder(IHierarchicalIdDataAccess dataAccess)
        {
            this.dataAccess = dataAccess;
        }

        public List<HierarchicalIdData> GetHierarchy(HierarchicalIdEntity entity)
        {
            HierarchicalIdEntity currentEntity = entity;
            List<HierarchicalIdData> children = new List<HierarchicalIdData>();
            List<HierarchicalIdData> result = new List<HierarchicalIdData>();

            HierarchicalIdData lastChild = new HierarchicalIdData();

            // A ParentId of 0 marks a root, so the climb stops at the first entity without a
            // parent.
            while (currentEntity.ParentId != 0)
            {
                currentEntity = dataAccess.GetHierarchicalIdEntityById(currentEntity.ParentId);
                children = dataAccess.GetHierarchicalIdDataChildren(currentEntity.Id);

                HierarchicalIdData nextChild = new HierarchicalIdData();
                nextChild.HierarchicalIdEntity = currentEntity;

                foreach (HierarchicalIdData child in children)
                {
                    // Off-path siblings are added as fresh nodes carrying only their entity, so
                    // their own children are left out.
                    if (child.HierarchicalIdEntity.Id == lastChild.HierarchicalIdEntity.Id)
                        nextChild.AddChild(lastChild);
                    else
                        nextChild.AddChild(new HierarchicalIdData() { HierarchicalIdEntity = child.HierarchicalIdEntity });
                }

                lastChild = nextChild;
            }

            List<HierarchicalIdData> roots = dataAccess.GetHierarchicalIdDataRoot();

            foreach (HierarchicalIdData root in roots)
            {
                HierarchicalIdData nextRoot = root;

                // Roots keep the order data access returns them in, and only the one matching the
                // top of the climbed path is replaced.
                if (nextRoot.HierarchicalIdEntity.Id == lastChild.HierarchicalIdEntity.Id)
                    result.Add(lastChild);
                else
                    result.Add(nextRoot);
            }

            return result;
        }

        /// <summary>
        /// Builds a one-off builder for a single call.
        /// </summary>
        public static List<HierarchicalIdData> GetHierarchy(HierarchicalIdEntity entity, IHierarchicalIdDataAccess dataAccess)
        {
            HierarchicalIdDataBuilder builder = new HierarchicalIdDataBuilder(dataAccess);
            return builder.GetHierarchy(entity);
        }
    }
}
