/*
 * Checks how AccessControlManager reads a DBManager's access control model, filled here by hand.
 * For each table it finds which row applies and which association type follows from the user's own
 * role rows versus the ancestor role rows.
 */
using Valnoria.AccessControl.Model;
using Valnoria.Database;
using Valnoria.Database.AccessController;
using Valnoria.Globals.Enums;
using Xunit;

namespace Valnoria.Tests
{
    public class DatabaseAccessTests
    {
        [Fact]
        public void EachTableGetsTheAccessOfItsOwnRoleRows()
        {
            var db = new DBManager("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=unused.mdb");
            var model = db.AccessControlModel;
            model.UserRoleID = "R1";
            // Five tables: Views is only in the user's role R1, Cases is in R1 and in ancestor R0,
            // Notes is user-specific, Tags is only in R0, and Logs is in no row.
            model.DBEntitiesDefined = new DBEntities
            {
                Entity("10", "Views", false), Entity("20", "Cases", false), Entity("30", "Notes", true), Entity("40", "Tags", false), Entity("50", "Logs", false)
            };
            model.UserAccessibleDBEntities = new AccessControlDBEntities { Row("a1", "R1", "10"), Row("b1", "R1", "20") };
            model.AncestorDBEntities = new AccessControlDBEntities { Row("c1", "R0", "20"), Row("d1", "R0", "40") };
            var manager = new AccessControlManager(db);

            AccessControlDBEntities cases = manager.GetDBAccessControlModel("Cases");
            Assert.Equal("b1", cases[0].ID);
            // Cases is in both the own and the ancestor rows; it takes the own row b1 and
            // AllRoles.
            Assert.Equal(ACLDBRolesAssociated.AllRoles, cases[0].EntityAccessType);

            Assert.Equal("a1", manager.GetDBAccessControlModel("Views")[0].ID);
            // Own rows alone give NonChildRoles; ancestor rows alone give ChildRoles.
            Assert.Equal(ACLDBRolesAssociated.NonChildRoles, manager.GetEntityAccessMode("Views"));
            Assert.Equal(ACLDBRolesAssociated.ChildRoles, manager.GetEntityAccessMode("Tags"));

            // A table kept per user always belongs to the user's own role.
            AccessControlDBEntity notes = manager.GetDBAccessControlModel("Notes")[0];
            Assert.Equal("R1", notes.RoleID);
            Assert.Equal(ACLDBRolesAssociated.NonChildRoles, notes.EntityAccessType);

            // An unknown table gives an empty list, not null.
            Assert.Equal(0, manager.GetDBAccessControlModel("Unknown").Count);
            // A table no rule covers, unknown or given to no role of the line, has no association.
            Assert.Equal(ACLDBRolesAssociated.None, manager.GetEntityAccessMode("Unknown"));
            Assert.Equal(ACLDBRolesAssociated.None, manager.GetEntityAccessMode("Logs"));
        }

        private static DBEntity Entity(string id, string table, bool userSpecific)
        {
            return new DBEntity { DBEntitiesID = id, TableName = table, UserSpecific = userSpecific };
        }

        private static AccessControlDBEntity Row(string id, string roleId, string entityId)
        {
            return new AccessControlDBEntity { ID = id, RoleID = roleId, DBEntitiesID = entityId };
        }
    }
}
