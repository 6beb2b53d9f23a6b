/*
 * Decides whether the current user may use a UI element, using the access control model held by
 * the application object stored in the AppDomain. IsUIEntityAccessible finds the model entry whose
 * ID, or whose defined entity's item name, matches the request. getUIEntityPermission then turns
 * that entry's permission text into a flag code through getAccessCode and reduces it to one
 * permission level. A missing database manager, an empty model or no matching entry all deny
 * access.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Imaging;


using Valnoria.BusinessObjects ;
using Valnoria.Lightridge.LRRUI ;
using Valnoria.AccessControl.Model;

namespace Valnoria.LightRidge.PEAdvisor.UIAccessController 
{
    public class UIACLController
    {
        /// <summary>
        /// Set once by the static constructor, so the AppDomain must hold a BELLATORApp under
        /// "AppObject" before this class is first used; otherwise _app is null and the first call
        /// that dereferences it throws.
        /// </summary>
        private static BELLATORApp _app;
        
        static UIACLController()
	    {
            _app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
	    }
        
        public static bool IsUIEntityAccessible(string UIEntityID)
        {
            // Starts true, but every path except a match with a level other than NotAccessible
            // sets it false, so access is denied by default.
            bool blnIsAccessible = true;
            AccessControlUIEntities objUIEntities = new AccessControlUIEntities();
            if (_app.DBManagerObj != null)
            {
                objUIEntities = _app.DBManagerObj.AccessControlManager.GetUIAccessControlModel();
                if (objUIEntities.Count > 0)
                {
                    IEnumerator objEnumerator = objUIEntities.GetEnumerator();
                    bool blnIdFound = false;
                    while (objEnumerator.MoveNext())
                    {
                        blnIdFound = false;
                        AccessControlUIEntity objSubUIEntity = (AccessControlUIEntity)objEnumerator.Current;

                        // The defined UI entity is looked up for each entry so the request can
                        // match either the stored ID or that entity's ItemName; the lookup may
                        // return null, which the name test guards against.
                        UIEntity objUIEntity = _app.DBManagerObj.AccessControlModel.UIEntitiesDefined.GetUIEntityFromID(objSubUIEntity.UIEntitiesID);
                        Globals.Enums.ACLPermissionAssigned enumUIPermission;
                        if (objSubUIEntity.UIEntitiesID == UIEntityID)
                        {

                            enumUIPermission = getUIEntityPermission(objSubUIEntity);
                            if (enumUIPermission == Globals.Enums.ACLPermissionAssigned.NotAccessible)
                            {
                                blnIsAccessible = false;
                            }
                            blnIdFound = true;
                            // Stops at the first match, so if IDs or names repeat, only the
                            // earliest entry in the model counts.
                            break;
                        }
                        else if ((objUIEntity != null)&&(objUIEntity.ItemName == UIEntityID))
                        {
                            enumUIPermission = getUIEntityPermission(objSubUIEntity);
                            if (enumUIPermission == Globals.Enums.ACLPermissionAssigned.NotAccessible)
                            {
                                blnIsAccessible = false;
                            }
                            blnIdFound = true;
                            break;
                        }
                    }
                    if (!blnIdFound)
                        blnIsAccessible = false;
                }
                else
                    blnIsAccessible = false;
            }
            else
            {
                blnIsAccessible = false;
            }
            return blnIsAccessible;
        }
        public static Globals.Enums.ACLPermissionAssigned getUIEntityPermission(AccessControlUIEntity objUIEntity )
        {
            // Null permissions become the empty string, and the empty string means no access.
            string strEntityPermission = objUIEntity.AccessPermissions == null ? "" : objUIEntity.AccessPermissions.ToString(SymConverter.Culture ) ;
            //Default Value
            if (strEntityPermission == "")
            {
                return Globals.Enums.ACLPermissionAssigned.NotAccessible;
            }
            else
            {
                Globals.Enums.ACLPermissionAssigned retValue  = Globals.Enums.ACLPermissionAssigned.NotAccessible ;
                Globals.Enums.AccessCode enAC = getAccessCode(strEntityPermission);
                // The computed flag code is written back onto the model entry as a side effect.
                objUIEntity.AccessPermissionCode = enAC;
                if ((enAC & Globals.Enums.AccessCode.Access) == Globals.Enums.AccessCode.Access)
                {
                    retValue = Globals.Enums.ACLPermissionAssigned.ReadOnlyAccess;
                }
                // Full access needs every bit in CreateOrUpdateOrDelete to be set, not just one of
                // them.
                if ((enAC & Globals.Enums.AccessCode.CreateOrUpdateOrDelete) == Globals.Enums.AccessCode.CreateOrUpdateOrDelete)
                {
                    retValue = Globals.Enums.ACLPermissionAssigned.FullAccess;
                }
                // Checked last, so a NotAccessible bit overrides the read-only or full level set
                // above.
                if ((enAC & Globals.Enums.AccessCode.NotAccessible) == Globals.Enums.AccessCode.NotAccessible)
                {
                    retValue = Globals.Enums.ACLPermissionAssigned.NotAccessible;
                }
                return retValue;
            }
        }
        private static Globals.Enums.AccessCode getAccessCode(string sAccessPermissions)
        {
            Globals.Enums.AccessCode enAC = Globals.Enums.AccessCode.NotAccessible ;
            // Without an "A", no other letter counts: "CUD" gives NotAccessible.
            int iPos = sAccessPermissions.IndexOf("A");
            if (iPos == -1) 
                return Globals.Enums.AccessCode.NotAccessible ;
            
            enAC = Globals.Enums.AccessCode.Access;
            // Letters are found anywhere in the text and in any order, with case mattering: "ACU"
            // gives Access plus Create plus Update, and Delete is left unset.
            iPos = sAccessPermissions.IndexOf("C");
            if (iPos != -1) 
                enAC = enAC | Globals.Enums.AccessCode.Create;
            iPos = sAccessPermissions.IndexOf("U");
            if (iPos != -1) 
                enAC = enAC | Globals.Enums.AccessCode.Update;
            iPos = sAccessPermissions.IndexOf("D");
            if (iPos != -1) 
                enAC = enAC | Globals.Enums.AccessCode.Delete;
            
            return enAC ;
        }

    }
}
