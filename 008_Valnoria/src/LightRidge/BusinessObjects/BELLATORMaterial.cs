/*
 * Maps a row of the Materials table, keyed by an integer ID, to an object holding an IUPAC name, a
 * chemical formula and a phase. CopyRecord loads the non-null columns through the property
 * setters. Those setters record the replaced value with MarkForUpdation when it was non-empty and
 * flag the column dirty. SetData copies the four values into command parameters matched by name
 * without the @, turning null into DBNull.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Materials")]
    public class BELLATORMaterial : BaseObject
    {
        private int _id;
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.Int, Valnoria.Globals.Enums.DisplayEditTypes.NumericText)]
        public int ID
        {
            get { return _id; }
            set
            {
                // ID is flagged dirty but its earlier value is never recorded. Nothing generates a
                // key here, so ID stays 0 until it is assigned or loaded.
                _id = value;
                SetDirtyFlag("ID");
            }
        }

        private string _IUPACname;
        [SymDataField("IUPACName", "IUPACName", "LookUp", false, 1, Valnoria.Globals.Enums.DisplayTypes.String, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.5)]
        public string IUPACName
        {
            get { return _IUPACname; }
            set
            {
                // The string fields start as null, so the first assignment on a new object records
                // no earlier value and only sets the dirty flag.
                if (_IUPACname != null && _IUPACname != "")
                {
                    MarkForUpdation("IUPACName", "IUPACName", DateTime.Now.Ticks, _IUPACname.ToString());
                }
                _IUPACname = value;
                SetDirtyFlag("IUPACName");
            }
        }

        private string _chemicalFormula;
        [SymDataField("ChemicalFormula", "ChemicalFormula", "SID_CHEMICALFORMULA", true, 2, Valnoria.Globals.Enums.DisplayTypes.Foreign, Valnoria.Globals.Enums.DisplayEditTypes.Combo, 0.5)]
        public string ChemicalFormula
        {
            get { return _chemicalFormula; }
            set
            {
                if (_chemicalFormula != null && _chemicalFormula != "")
                {
                    MarkForUpdation("ChemicalFormula", "ChemicalFormula", DateTime.Now.Ticks, _chemicalFormula.ToString());
                }
                _chemicalFormula = value;
                SetDirtyFlag("ChemicalFormula");
            }
        }

        private string _phase;
        [SymDataField("Phase", "Phase", "SID_PHASE", true, 3, Valnoria.Globals.Enums.DisplayTypes.Foreign, Valnoria.Globals.Enums.DisplayEditTypes.Combo, 0.5)]
        public string Phase
        {
            get { return _phase; }
            set
            {
                if (_phase != null && _phase != "")
                {
                    MarkForUpdation("Phase", "Phase", DateTime.Now.Ticks, _phase.ToString());
                }
                _phase = value;
                SetDirtyFlag("Phase");
            }
        }

        #region Constructor
        /// <summary>
        /// Leaves ID at 0 and all three strings at null. SetData sends those nulls as DBNull.
        /// </summary>
        public BELLATORMaterial()
        {
        }
        #endregion
        #region Copy Record
        public override void CopyRecord(IDataRecord drec)
        {
            // The unboxing cast requires the column to arrive as a 32-bit integer. A value of any
            // other numeric type, for example a 64-bit integer, makes it throw.
            if (drec["ID"] != System.DBNull.Value)
                ID = (int)drec["ID"];
            if (drec["IUPACName"] != System.DBNull.Value)
                IUPACName = (string)drec["IUPACName"];
            if (drec["ChemicalFormula"] != System.DBNull.Value)
                ChemicalFormula = (string)drec["ChemicalFormula"];
            if (drec["Phase"] != System.DBNull.Value)
                Phase = (string)drec["Phase"];

        }
        #endregion

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            string strParam;

            foreach (IDataParameter parameter in IParams)
            {
                strParam = parameter.ParameterName.Replace("@", "");
                switch (strParam)
                {
                    case "ID":
                        parameter.Value = ID;
                        break;
                    case "IUPACName":
                        parameter.Value = IUPACName;
                        break;
                    case "ChemicalFormula":
                        parameter.Value = ChemicalFormula;
                        break;
                    case "Phase":
                        parameter.Value = Phase;
                        break;
                }
                // ID is an int and is never null, so in practice only unset strings or unmatched
                // null parameters reach this replacement.
                if (parameter.Value == null)
                    parameter.Value = System.DBNull.Value;
            }
        }
    }
}
