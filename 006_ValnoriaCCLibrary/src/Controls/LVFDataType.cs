/*
 * Kinds of value a filter condition can hold: string, number or date.
 */
using System;
using System.Windows.Forms;

namespace Valnoria.CCLibrary.Controls {
    public enum LVFDataType 
    {
        String, Number, Date
    }
}
