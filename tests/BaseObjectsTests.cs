/*
 * Checks the business object collections without a database. The tests cover how BELLATORRoles
 * tracks added, edited and removed roles for a commit, and how roles sort by a named column. They
 * also cover how DBConnectionInfos round-trips through SGTXmlSerializer and reads as null from a
 * missing or broken file, and the lookups in the site component property and user-specific
 * recorded and trended collections. LoadedRole imitates a role read from the database, so edits
 * made after it count as updates while new roles count as inserts.
 */
using System.IO;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.Utils.XMLUtils;
using Xunit;

namespace Valnoria.Tests
{
    public class BaseObjectsTests
    {
        private static BELLATORRole LoadedRole(string name)
        {
            // As the DBManager leaves a record it has read from the database.
            BELLATORRole role = new BELLATORRole();
            role.RoleName = name;
            // Puts the role in the state of one read from the database; only changes made
            // afterwards are tracked.
            role.SetSelectedState();
            return role;
        }

        [Fact]
        public void RollingBackAnAddedItemTakesItOutWithoutMarkingItDeleted()
        {
            // IsInitialized is static and switches on tracking of the items added next.
            CustomCollection.IsInitialized = true;
            BELLATORRoles roles = new BELLATORRoles();
            BELLATORRole kept = LoadedRole("Operators");
            BELLATORRole added = new BELLATORRole();
            added.RoleName = "Planners";
            roles.Add(kept);
            roles.Add(added);

            // Rolling back a role that was never saved removes it outright. It does not go to
            // DeletedItems, so no DELETE would follow.
            roles.RollBackChanges(added);

            Assert.False(roles.Contains(added));
            Assert.True(roles.Contains(kept));
            Assert.Empty(roles.DeletedItems);
            // The loaded role was not edited, so no change remains at all.
            Assert.Empty(roles.GetChanges());
        }

        [Fact]
        public void RolesCollectionHandsOnlyTheChangedRolesToTheCommit()
        {
            CustomCollection.IsInitialized = true;
            // Five roles cover each case: one edited, one untouched, one loaded then removed, one
            // added, and one added then removed.
            BELLATORRoles roles = new BELLATORRoles();
            BELLATORRole edited = LoadedRole("Operators");
            BELLATORRole untouched = LoadedRole("Engineers");
            BELLATORRole removed = LoadedRole("Guests");
            BELLATORRole added = new BELLATORRole();
            added.RoleName = "Planners";
            BELLATORRole addedThenRemoved = new BELLATORRole();
            addedThenRemoved.RoleName = "Visitors";
            roles.Add(edited);
            roles.Add(untouched);
            roles.Add(removed);
            roles.Add(added);
            roles.Add(addedThenRemoved);

            // Lookup by ID and by index return the very instances added, not copies.
            Assert.Same(untouched, roles.getRoleObjectForRoleID(untouched.ID));
            Assert.Same(added, roles[3]);

            edited.RoleDescription = "Shift operators";
            roles.Remove(removed);
            roles.Remove(addedThenRemoved);

            BELLATORRoles changes = roles.GetChanges();
            // Three changes: the edited role (UPDATE), the added one (INSERT) and the removed
            // loaded one (DELETE). The untouched role and the role added then removed are both
            // left out.
            Assert.Equal(3, changes.Count);
            Assert.True(changes.Contains(edited));
            Assert.True(changes.Contains(added));
            Assert.True(changes.Contains(removed));
            Assert.Equal(DBOperation.UPDATE, edited.ObjectState);
            // Only the column set after loading is listed as updated.
            Assert.Equal(new object[] { "RoleDescription" }, edited.ArrListUpdatedColNames.ToArray());
            Assert.Equal(DBOperation.INSERT, added.ObjectState);
            Assert.Equal(DBOperation.DELETE, removed.ObjectState);
            // The role added then removed still lands last in DeletedItems, even though GetChanges
            // leaves it out.
            Assert.Same(addedThenRemoved, roles.DeletedItems[roles.DeletedItems.Count - 1]);

            // RefreshCollection clears the tracked state, so no changes and no deleted items
            // remain.
            roles.RefreshCollection();
            Assert.Empty(roles.GetChanges());
            Assert.Empty(roles.DeletedItems);
        }

        [Fact]
        public void RolesSortByTheNamedColumnBothWays()
        {
            BELLATORRoles roles = new BELLATORRoles();
            roles.Add(LoadedRole("Operators"));
            roles.Add(LoadedRole("Engineers"));
            roles.Add(LoadedRole("Planners"));

            // The column is named by string. With no SortingOrder set, Sort orders ascending:
            // Engineers, Operators, Planners.
            roles.SortColumn = "RoleName";
            roles.Sort();
            Assert.Equal(new[] { "Engineers", "Operators", "Planners" }, new[] { roles[0].RoleName, roles[1].RoleName, roles[2].RoleName });

            // Descending on the same column gives the exact reverse.
            roles.SortingOrder = GenericComparer.SortOrder.Descending;
            roles.Sort();
            Assert.Equal(new[] { "Planners", "Operators", "Engineers" }, new[] { roles[0].RoleName, roles[1].RoleName, roles[2].RoleName });
        }

        [Fact]
        public void DatabaseConnectionsSurviveTheOptionsFile()
        {
            // A GUID file name in the temp folder keeps repeated or parallel runs apart; the
            // finally deletes the file.
            string file = Path.Combine(Path.GetTempPath(), "valnoria-options-" + System.Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                DBConnectionInfos infos = new DBConnectionInfos();
                DBInfo sql = new DBInfo("Plant", "127.0.0.1", 1433);
                // The type is given as the text "mssql", yet the assert below expects it written
                // as SQLSERVER.
                sql.DatabaseTypeStr = "mssql";
                sql.DatabaseUser = "lr";
                infos.Add(sql);
                // The second entry is built from a DBType; MDB reads back as "ACCESS".
                infos.Add(new DBInfo("Local", "", DBType.MDB));

                SGTXmlSerializer.SerializeAsXML(file, typeof(DBConnectionInfos), infos);
                Assert.Contains("<DatabaseTypeStr>SQLSERVER</DatabaseTypeStr>", File.ReadAllText(file));

                DBConnectionInfos read = (DBConnectionInfos)SGTXmlSerializer.DeserializeXML(file, typeof(DBConnectionInfos));
                Assert.Equal(2, read.Count);
                Assert.Equal("Plant", read[0].DatabaseName);
                Assert.Equal(1433, read[0].PortNumber);
                Assert.Equal("lr", read[0].DatabaseUser);
                // DatabaseType is rebuilt from the text stored in the file.
                Assert.Equal(DBType.SQLSERVER, read[0].DatabaseType);
                Assert.Equal("ACCESS", read[1].DatabaseTypeStr);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingOrBrokenOptionsFileReadsAsNothing()
        {
            string file = Path.Combine(Path.GetTempPath(), "valnoria-options-" + System.Guid.NewGuid().ToString("N") + ".xml");
            // A file that does not exist yet reads as null, not as an exception.
            Assert.Null(SGTXmlSerializer.DeserializeXML(file, typeof(DBConnectionInfos)));
            try
            {
                // Unclosed elements make the XML invalid, and this also reads as null.
                File.WriteAllText(file, "<DBConnectionInfos><DBInfo>");
                Assert.Null(SGTXmlSerializer.DeserializeXML(file, typeof(DBConnectionInfos)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RolesSortByAColumnSomeRolesLeftEmpty()
        {
            BELLATORRoles roles = new BELLATORRoles();
            BELLATORRole described = LoadedRole("Operators");
            described.RoleDescription = "Shift operators";
            BELLATORRole undescribed = LoadedRole("Engineers");
            roles.Add(undescribed);
            roles.Add(described);

            // The undescribed role has no RoleDescription. Ascending puts it first, ahead of
            // "Shift operators", and descending puts it last, so an empty value sorts as the
            // smallest without throwing.
            roles.SortColumn = "RoleDescription";
            roles.Sort();
            Assert.Equal(new[] { "Engineers", "Operators" }, new[] { roles[0].RoleName, roles[1].RoleName });

            roles.SortingOrder = GenericComparer.SortOrder.Descending;
            roles.Sort();
            Assert.Equal(new[] { "Operators", "Engineers" }, new[] { roles[0].RoleName, roles[1].RoleName });
        }

        [Fact]
        public void SiteComponentPropertyIsFoundByItsIDAndMasterPropertyID()
        {
            BELLATORSiteComponentProperties properties = new BELLATORSiteComponentProperties();
            BELLATORSiteComponentProperty flow = new BELLATORSiteComponentProperty();
            flow.ID = "scp-1";
            flow.PropertyID = "flow";
            properties.Add(flow);

            // GetProperty needs both the ID and the PropertyID to match, so "scp-1" with "head"
            // gives null. GetSiteCompPropFromID needs only the ID.
            Assert.Same(flow, properties.GetProperty("scp-1", "flow"));
            Assert.Null(properties.GetProperty("scp-1", "head"));
            Assert.Same(flow, properties.GetSiteCompPropFromID("scp-1"));
        }

        /// <summary>
        /// A recorded or trended attribute removed, or the list emptied and read again, is looked
        /// up as what the list holds now.
        /// </summary>
        [Fact]
        public void RecordedAndTrendedAttributesAreLookedUpAfterARemoveOrAReload()
        {
            BELLATORUserSpecificRecordedProperties recorded = new BELLATORUserSpecificRecordedProperties();
            recorded.Add(new BELLATORUserSpecificRecordedProperty { UID = "1", SiteComponentPropertyID = "scp-1" });
            // The first object is cleared away before an equal one is added. A lookup still
            // returning the cleared object would fail the Same check, and after Remove the lookup
            // finds nothing.
            recorded.Clear();
            BELLATORUserSpecificRecordedProperty reloaded = new BELLATORUserSpecificRecordedProperty { UID = "1", SiteComponentPropertyID = "scp-1" };
            recorded.Add(reloaded);
            Assert.Same(reloaded, recorded.GetUserSpecificRecordedPropertyByUIDAndSCPID("1", "scp-1"));
            recorded.Remove(reloaded);
            Assert.Null(recorded.GetUserSpecificRecordedPropertyByUIDAndSCPID("1", "scp-1"));

            // The same steps, run on the trended collection.
            BELLATORUserSpecificTrendedProperties trended = new BELLATORUserSpecificTrendedProperties();
            trended.Add(new BELLATORUserSpecificTrendedProperty { UID = "1", SiteComponentPropertyID = "scp-1" });
            trended.Clear();
            BELLATORUserSpecificTrendedProperty trendedAgain = new BELLATORUserSpecificTrendedProperty { UID = "1", SiteComponentPropertyID = "scp-1" };
            trended.Add(trendedAgain);
            Assert.Same(trendedAgain, trended.GetUserSpecificTrendedPropertyByUIDAndSCPID("1", "scp-1"));
            trended.Remove(trendedAgain);
            Assert.Null(trended.GetUserSpecificTrendedPropertyByUIDAndSCPID("1", "scp-1"));
        }
    }
}
