/*
 * Stores HistTagSourceInfo rows, each pairing an assembly name with a type name under a string ID,
 * and a typed collection that finds one row by ID or by type name. The collection scans in order
 * and returns the first match or null, so when two rows share a type name the earlier one wins.
 * The record class loads ID, AssemblyName and TypeName through CopyRecord and writes the same
 * three through SetData; UID and TID are neither read nor written by them.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORHistTagSourceInfos : CustomCollection
    {
        public BELLATORHistTagSourceInfos()
        {
            // Sets the type the base collection creates for its items; no ItemAdded handler is
            // registered, so no index is kept and both lookups scan.
            this.ItemType = typeof(BELLATORHistTagSourceInfo);
        }

        public new BELLATORHistTagSourceInfo this[int index]
        {
            get { return (BELLATORHistTagSourceInfo)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORHistTagSourceInfos GetChanges()
        {
            return (BELLATORHistTagSourceInfos)base.GetChanges();
        }
        public BELLATORHistTagSourceInfo GetSourceInfoByID(string id)
        {
            BELLATORHistTagSourceInfo st = null;
            foreach (BELLATORHistTagSourceInfo info in this)
            {
                // String equality is ordinal and case-sensitive, and a null id matches only an
                // item whose ID is null.
                if (info.ID == id)
                {
                    st = info;
                    break;
                }

            }
            return st;
        }

        public BELLATORHistTagSourceInfo GetSourceInfoByTypeName(string typeName)
        {
            BELLATORHistTagSourceInfo st = null;
            foreach (BELLATORHistTagSourceInfo info in this)
            {
                // The same exact comparison applies to type names; the loop breaks at the first
                // hit.
                if (info.TypeName==typeName)
                {
                    st = info;
                    break;
                }

            }
            return st;
        }

    }

    [SymDataTable("HistTagSourceInfo")]
    public class BELLATORHistTagSourceInfo : BaseObject
    {
        #region ' Object Referenced Members '
        string _id;
        string _assemblyName;
        string _typeName;
        /// <summary>
        /// UID and TID default to empty strings rather than null.
        /// </summary>
        string _uid = "";
        string _tid = "";
        #endregion ' Object Referenced Members '

        #region ' Con(De)structors '
        public BELLATORHistTagSourceInfo()
        {
            // A GUID key is given at construction; CopyRecord overwrites it when the row holds an
            // ID.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        #region ' Properties '

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [SymDataField("TypeName", "TypeName", "Type Name", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// AssemblyName is the only property here whose setter calls SetDirtyFlag; setting ID,
        /// TypeName, UID or TID marks nothing.
        /// </summary>
        [SymDataField("AssemblyName", "AssemblyName", "Assembly Name", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; SetDirtyFlag("AssemblyName"); }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UID", "User ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string UID
        {
            get { return _uid; }
            set { _uid = value;  }
        }

        [SymTimeField("TID")]
        [SymDataField("TID", "TID", "Time ID", false, (Int16)0, Valnoria.Globals.Enums.DisplayTypes.TextBox, Valnoria.Globals.Enums.DisplayEditTypes.edtString)]
        public string TID
        {
            get { return _tid; }
            set { _tid = value; }
        }

        #endregion ' Properties '

        #region ' IBaseObject Members '

        public override void CopyRecord(IDataRecord drec)
        {
            // DBNull columns are skipped, so each property keeps its prior value; the UID and TID
            // columns are not read.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["AssemblyName"] != DBNull.Value) AssemblyName = (string)drec["AssemblyName"];
            if (drec["TypeName"] != DBNull.Value) TypeName = (string)drec["TypeName"];
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string paramname = param.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ID":
                        param.Value = ID; break;

                    case "AssemblyName":
                        param.Value = AssemblyName; break;

                    case "TypeName":
                        param.Value = TypeName; break;

                }
                // Null values, and unmatched parameters left null, go out as DBNull.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
        #endregion ' IBaseObject Members '
    }
}
