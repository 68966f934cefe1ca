/*
 * Checks the model's change tracking on one node group and three nodes in a single test that runs
 * in stages. Building the graph while every entity is new records nothing. Accepting changes
 * leaves the entities tracked and Unchanged. Property edits and collection adds and removes are
 * then checked against each tracker's state, original values and per-property collection records,
 * followed by a second accept and a final deletion. The order matters, because each stage starts
 * from the state that the previous accept left.
 */
using System;
using Velraren.Zalrivo.Model;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class ChangeTrackingTests
    {
        [Fact]
        public void TracksPropertyAndCollectionChangesUntilAccepted()
        {
            Guid firstOs = Guid.NewGuid();
            var group = new NodeGroup { NodeGroupId = Guid.NewGuid(), Name = "Office" };
            var stays = new Node { NodeId = Guid.NewGuid(), Name = "pc1", FullName = "pc1.example.com", OperatingSystemId = firstOs };
            var leaves = new Node { NodeId = Guid.NewGuid(), Name = "pc2", FullName = "pc2.example.com" };
            var joins = new Node { NodeId = Guid.NewGuid(), Name = "pc3", FullName = "pc3.example.com" };
            group.Nodes.Add(stays);
            group.Nodes.Add(leaves);
            // New entities are Added and untracked, so building the graph recorded nothing.
            Assert.Equal(ObjectState.Added, group.ChangeTracker.State);
            Assert.Empty(group.ChangeTracker.ObjectsAddedToCollectionProperties);
            // Only the entities that are checked later are accepted; joins is never accepted,
            // which is why it still shows Added after it joins the group.
            group.AcceptChanges();
            stays.AcceptChanges();
            leaves.AcceptChanges();

            // A property change makes a tracked entity Modified; the first original value is kept.
            stays.Name = "pc-1";
            // The property is set twice, so the check below shows that the kept original value is
            // the one before the first change (firstOs), not the one in between.
            stays.OperatingSystemId = Guid.NewGuid();
            stays.OperatingSystemId = Guid.NewGuid();
            Assert.Equal(ObjectState.Modified, stays.ChangeTracker.State);
            Assert.Equal(firstOs, stays.ChangeTracker.OriginalValues["OperatingSystemId"]);

            // Collection changes are recorded by property name; undoing one cancels the record.
            group.Nodes.Add(joins);
            // Trace of these four calls: adding and then removing joins cancel each other, and the
            // second add records it again, so the records end as added [joins] and removed
            // [leaves].
            group.Nodes.Remove(leaves);
            group.Nodes.Remove(joins);
            group.Nodes.Add(joins);
            Assert.Equal(new object[] { joins }, group.ChangeTracker.ObjectsAddedToCollectionProperties["Nodes"]);
            Assert.Equal(new object[] { leaves }, group.ChangeTracker.ObjectsRemovedFromCollectionProperties["Nodes"]);
            // Adding to the collection also sets the other end, so the node's reference and its
            // foreign key take the group.
            Assert.Same(group, joins.NodeGroup);
            Assert.Equal(group.NodeGroupId, joins.OwnerGroupId);
            // joins becomes tracked through the group's collection, yet keeps its Added state.
            Assert.True(joins.ChangeTracker.ChangeTrackingEnabled);
            Assert.Equal(ObjectState.Added, joins.ChangeTracker.State);
            // Collection changes alone do not make the group Modified.
            Assert.Equal(ObjectState.Unchanged, group.ChangeTracker.State);

            group.AcceptChanges();
            stays.AcceptChanges();
            Assert.Equal(ObjectState.Unchanged, stays.ChangeTracker.State);
            Assert.Empty(stays.ChangeTracker.OriginalValues);
            Assert.Empty(group.ChangeTracker.ObjectsAddedToCollectionProperties);
            Assert.Empty(group.ChangeTracker.ObjectsRemovedFromCollectionProperties);

            // Deleting empties the collections, and every removed item is recorded.
            group.MarkAsDeleted();
            Assert.Equal(ObjectState.Deleted, group.ChangeTracker.State);
            Assert.Empty(group.Nodes);
            Assert.Null(stays.NodeGroup);
            // stays and joins appear in the order they stood in the collection; leaves is absent
            // because the accept above cleared its earlier record.
            Assert.Equal(new object[] { stays, joins }, group.ChangeTracker.ObjectsRemovedFromCollectionProperties["Nodes"]);
        }
    }
}
