// Stand-in for MXSTEAMALib, the steam-property library (MXSteam, MXUom and their classes). Only
// the members the steam functions of the formula editor call. Each property is computed from the
// standard water and steam equations (IAPWS-IF97 regions 1, 2 and 4, see IF97.cs); a state those
// regions do not cover (near the critical point, above 1073.15 K) throws.
//
// Values are passed as text and read with the invariant culture. Each function ends with two
// unit selections, UnitsIn for its arguments and UnitsOut for its result: "0", "SI" or empty for
// MPa, degC, kJ/kg, kJ/(kg K), kg/m3, m3/kg, W/(m K); "1", "US" or "ENG" for psia, degF, Btu/lb,
// Btu/(lb F), lb/ft3, ft3/lb, Btu/(h ft F). Quality is a fraction from 0 to 1 (0 below the
// saturated liquid, 1 above the saturated vapour).
using System;
using System.Globalization;

namespace MXSTEAMALib
{
    public interface MXUom
    {
        object Initialized { get; }
        object get_Initialized(object reset);
    }

    public class MXUomClass : MXUom
    {
        public object Initialized { get { return true; } }
        public object get_Initialized(object reset) { return true; }
    }

    public interface MXSteam
    {
        object get_Initialized(object uom);
        object Mw { get; }
        object Phase { get; }
        object EnthPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object EntrPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object CpPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object CvPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object DensPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object VolPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object ZPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object ThmCndPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object ThmExpCoefPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object JTCoefPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object JTCoefIsoPT(object Pres, object Temp, object UnitsIn, object UnitsOut);
        object DensHP(object Enth, object Pres, object UnitsIn, object UnitsOut);
        object VolHP(object Enth, object Pres, object UnitsIn, object UnitsOut);
        object EntrHP(object Enth, object Pres, object UnitsIn, object UnitsOut);
        object TempHP(object Enth, object Pres, object UnitsIn, object UnitsOut);
        object QualHP(object Enth, object Pres, object UnitsIn, object UnitsOut);
        object EnthPS(object Pres, object Entr, object UnitsIn, object UnitsOut);
        object EnthST(object Entr, object Temp, object UnitsIn, object UnitsOut);
        object QualHT(object Enth, object Temp, object UnitsIn, object UnitsOut);
        object QualST(object Entr, object Temp, object UnitsIn, object UnitsOut);
        object SatEnthPQ(object Pres, object Qual, object UnitsIn, object UnitsOut);
        object SatEnthQT(object Qual, object Temp, object UnitsIn, object UnitsOut);
        object SatEntrPQ(object Pres, object Qual, object UnitsIn, object UnitsOut);
        object SatEntrQT(object Qual, object Temp, object UnitsIn, object UnitsOut);
        object SatPresT(object Temp, object UnitsIn, object UnitsOut);
        object SatTempP(object Pres, object UnitsIn, object UnitsOut);
        object TempWSupply(object Pres, object Enth, object Flow, object SupplyPres, object SupplyTemp, object Units);
        object UnitSymbol(object Quantity, object Units);
        object get_CDens(object UnitsIn, object UnitsOut);
        object get_CPres(object UnitsIn, object UnitsOut);
        object get_CTemp(object UnitsIn, object UnitsOut);
        object get_CVol(object UnitsIn, object UnitsOut);
        object get_TriplePtP(object UnitsIn, object UnitsOut);
        object get_TriplePtT(object UnitsIn, object UnitsOut);
    }

    public class MXSteamClass : MXSteam
    {
        private string _phase = "";

        public object get_Initialized(object uom) { return uom != null; }

        /// <summary>Molar mass of water, g/mol.</summary>
        public object Mw { get { return IF97.Mw; } }

        /// <summary>The phase of the last state computed: Liquid, Vapor or Two-phase.</summary>
        public object Phase { get { return _phase; } }

        // Quantities, each with its SI unit and its factor to the US unit (value_US = value_SI * factor).
        private enum Q { Pres, Temp, Enth, Entr, Dens, Vol, Cond, JT, IsoJT, Exp, None }

        private static bool US(object units)
        {
            string u = Convert.ToString(units, CultureInfo.InvariantCulture);
            u = u == null ? "" : u.Trim().ToUpperInvariant();
            if (u == "" || u == "0" || u == "SI") return false;
            if (u == "1" || u == "US" || u == "ENG") return true;
            throw new ArgumentException("Unknown unit selection: " + u);
        }

        private static double Num(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A value given in the selected units, in MPa, K, kJ/kg or kJ/(kg K).</summary>
        private static double In(Q q, object value, object units)
        {
            double v = Num(value);
            bool us = US(units);
            switch (q)
            {
                case Q.Pres: return us ? v * 0.00689475729 : v;
                case Q.Temp: return us ? (v - 32) / 1.8 + 273.15 : v + 273.15;
                case Q.Enth: return us ? v * 2.326 : v;
                case Q.Entr: return us ? v * 4.1868 : v;
                default: return v;
            }
        }

        /// <summary>A value in MPa, K, kJ/kg, ... given back in the selected units.</summary>
        private static double Out(Q q, double v, object units)
        {
            bool us = US(units);
            switch (q)
            {
                case Q.Pres: return us ? v / 0.00689475729 : v;
                case Q.Temp: return us ? (v - 273.15) * 1.8 + 32 : v - 273.15;
                case Q.Enth: return us ? v / 2.326 : v;
                case Q.Entr: return us ? v / 4.1868 : v;
                case Q.Dens: return us ? v / 16.01846337 : v;
                case Q.Vol: return us ? v / 0.0624279606 : v;
                case Q.Cond: return us ? v / 1.730734666 : v;
                case Q.JT: return us ? v * 1.8 * 0.00689475729 : v;
                case Q.IsoJT: return us ? v / 2.326 * 0.00689475729 : v;
                case Q.Exp: return us ? v / 1.8 : v;
                default: return v;
            }
        }

        private IF97.State PT(object p, object t, object unitsIn)
        {
            IF97.State s = IF97.At(In(Q.Pres, p, unitsIn), In(Q.Temp, t, unitsIn));
            _phase = s.Region == 1 ? "Liquid" : "Vapor";
            return s;
        }

        /// <summary>The state at pressure p with enthalpy or entropy h: one phase, or a mixture of quality x.</summary>
        private void PX(double p, double value, bool entropy, out IF97.State liquid, out IF97.State vapour, out double x)
        {
            Func<IF97.State, double> f = entropy ? (Func<IF97.State, double>)(s => s.S) : (s => s.H);
            double tsat = IF97.SatT(p);
            IF97.Saturated(tsat, out liquid, out vapour);
            double fl = f(liquid), fv = f(vapour);
            if (value < fl)
            {
                liquid = IF97.At(p, IF97.SolveT(p, value, f, 273.15, tsat));
                vapour = liquid; x = 0; _phase = "Liquid";
            }
            else if (value > fv)
            {
                vapour = IF97.At(p, IF97.SolveT(p, value, f, tsat, 1073.15));
                liquid = vapour; x = 1; _phase = "Vapor";
            }
            else
            {
                x = (value - fl) / (fv - fl); _phase = "Two-phase";
            }
        }

        /// <summary>The state at temperature t with entropy s: one phase, or a mixture of quality x.</summary>
        private void TS(double t, double s, out IF97.State liquid, out IF97.State vapour, out double x)
        {
            Func<IF97.State, double> f = st => st.S;
            IF97.Saturated(t, out liquid, out vapour);
            double fl = f(liquid), fv = f(vapour);
            if (s < fl)
            {
                liquid = IF97.At(IF97.SolveP(t, s, f, liquid.P, 100), t);
                vapour = liquid; x = 0; _phase = "Liquid";
            }
            else if (s > fv)
            {
                vapour = IF97.At(IF97.SolveP(t, s, f, 1e-6, vapour.P * (1 - 1e-12)), t);
                liquid = vapour; x = 1; _phase = "Vapor";
            }
            else
            {
                x = (s - fl) / (fv - fl); _phase = "Two-phase";
            }
        }

        private static double Mix(double l, double v, double x) { return l + x * (v - l); }

        public object EnthPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Enth, PT(Pres, Temp, UnitsIn).H, UnitsOut); }
        public object EntrPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Entr, PT(Pres, Temp, UnitsIn).S, UnitsOut); }
        public object CpPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Entr, PT(Pres, Temp, UnitsIn).Cp, UnitsOut); }
        public object CvPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Entr, PT(Pres, Temp, UnitsIn).Cv, UnitsOut); }
        public object DensPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Dens, 1 / PT(Pres, Temp, UnitsIn).V, UnitsOut); }
        public object VolPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Vol, PT(Pres, Temp, UnitsIn).V, UnitsOut); }
        public object ZPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return PT(Pres, Temp, UnitsIn).Z; }
        public object ThmExpCoefPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Exp, PT(Pres, Temp, UnitsIn).Alpha, UnitsOut); }
        public object JTCoefPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.JT, PT(Pres, Temp, UnitsIn).JouleThomson, UnitsOut); }
        public object JTCoefIsoPT(object Pres, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.IsoJT, PT(Pres, Temp, UnitsIn).IsothermalJT, UnitsOut); }

        public object ThmCndPT(object Pres, object Temp, object UnitsIn, object UnitsOut)
        {
            IF97.State s = PT(Pres, Temp, UnitsIn);
            return Out(Q.Cond, IF97.Conductivity(s.T, 1 / s.V), UnitsOut);
        }

        private double FromPH(object Enth, object Pres, object UnitsIn, Func<IF97.State, double> f)
        {
            IF97.State l, v; double x;
            PX(In(Q.Pres, Pres, UnitsIn), In(Q.Enth, Enth, UnitsIn), false, out l, out v, out x);
            return Mix(f(l), f(v), x);
        }

        public object DensHP(object Enth, object Pres, object UnitsIn, object UnitsOut) { return Out(Q.Dens, 1 / FromPH(Enth, Pres, UnitsIn, s => s.V), UnitsOut); }
        public object VolHP(object Enth, object Pres, object UnitsIn, object UnitsOut) { return Out(Q.Vol, FromPH(Enth, Pres, UnitsIn, s => s.V), UnitsOut); }
        public object EntrHP(object Enth, object Pres, object UnitsIn, object UnitsOut) { return Out(Q.Entr, FromPH(Enth, Pres, UnitsIn, s => s.S), UnitsOut); }
        public object TempHP(object Enth, object Pres, object UnitsIn, object UnitsOut) { return Out(Q.Temp, FromPH(Enth, Pres, UnitsIn, s => s.T), UnitsOut); }

        public object QualHP(object Enth, object Pres, object UnitsIn, object UnitsOut)
        {
            IF97.State l, v; double x;
            PX(In(Q.Pres, Pres, UnitsIn), In(Q.Enth, Enth, UnitsIn), false, out l, out v, out x);
            return x;
        }

        public object EnthPS(object Pres, object Entr, object UnitsIn, object UnitsOut)
        {
            IF97.State l, v; double x;
            PX(In(Q.Pres, Pres, UnitsIn), In(Q.Entr, Entr, UnitsIn), true, out l, out v, out x);
            return Out(Q.Enth, Mix(l.H, v.H, x), UnitsOut);
        }

        public object EnthST(object Entr, object Temp, object UnitsIn, object UnitsOut)
        {
            IF97.State l, v; double x;
            TS(In(Q.Temp, Temp, UnitsIn), In(Q.Entr, Entr, UnitsIn), out l, out v, out x);
            return Out(Q.Enth, Mix(l.H, v.H, x), UnitsOut);
        }

        public object QualHT(object Enth, object Temp, object UnitsIn, object UnitsOut)
        {
            return QualityAtT(In(Q.Temp, Temp, UnitsIn), In(Q.Enth, Enth, UnitsIn), s => s.H);
        }

        public object QualST(object Entr, object Temp, object UnitsIn, object UnitsOut)
        {
            return QualityAtT(In(Q.Temp, Temp, UnitsIn), In(Q.Entr, Entr, UnitsIn), s => s.S);
        }

        /// <summary>The quality at temperature t of a state whose enthalpy or entropy is value.</summary>
        private double QualityAtT(double t, double value, Func<IF97.State, double> f)
        {
            IF97.State l, v;
            IF97.Saturated(t, out l, out v);
            double x = (value - f(l)) / (f(v) - f(l));
            _phase = x <= 0 ? "Liquid" : x >= 1 ? "Vapor" : "Two-phase";
            return Math.Max(0, Math.Min(1, x));
        }

        private double SatAtP(object Pres, object Qual, object UnitsIn, Func<IF97.State, double> f)
        {
            IF97.State l, v;
            IF97.Saturated(IF97.SatT(In(Q.Pres, Pres, UnitsIn)), out l, out v);
            _phase = "Two-phase";
            return Mix(f(l), f(v), Num(Qual));
        }

        private double SatAtT(object Qual, object Temp, object UnitsIn, Func<IF97.State, double> f)
        {
            IF97.State l, v;
            IF97.Saturated(In(Q.Temp, Temp, UnitsIn), out l, out v);
            _phase = "Two-phase";
            return Mix(f(l), f(v), Num(Qual));
        }

        public object SatEnthPQ(object Pres, object Qual, object UnitsIn, object UnitsOut) { return Out(Q.Enth, SatAtP(Pres, Qual, UnitsIn, s => s.H), UnitsOut); }
        public object SatEnthQT(object Qual, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Enth, SatAtT(Qual, Temp, UnitsIn, s => s.H), UnitsOut); }
        public object SatEntrPQ(object Pres, object Qual, object UnitsIn, object UnitsOut) { return Out(Q.Entr, SatAtP(Pres, Qual, UnitsIn, s => s.S), UnitsOut); }
        public object SatEntrQT(object Qual, object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Entr, SatAtT(Qual, Temp, UnitsIn, s => s.S), UnitsOut); }

        public object SatPresT(object Temp, object UnitsIn, object UnitsOut) { return Out(Q.Pres, IF97.SatP(In(Q.Temp, Temp, UnitsIn)), UnitsOut); }
        public object SatTempP(object Pres, object UnitsIn, object UnitsOut) { return Out(Q.Temp, IF97.SatT(In(Q.Pres, Pres, UnitsIn)), UnitsOut); }

        /// <summary>Not computed by this stand-in: what it should compute is not known from its callers.</summary>
        public object TempWSupply(object Pres, object Enth, object Flow, object SupplyPres, object SupplyTemp, object Units)
        {
            throw new NotSupportedException("TempWSupply is not computed by the steam stand-in.");
        }

        public object UnitSymbol(object Quantity, object Units)
        {
            bool us = US(Units);
            switch (Convert.ToString(Quantity, CultureInfo.InvariantCulture).Trim().ToUpperInvariant())
            {
                case "PRES": return us ? "psia" : "MPa";
                case "TEMP": return us ? "F" : "C";
                case "ENTH": return us ? "Btu/lb" : "kJ/kg";
                case "ENTR": case "CP": case "CV": return us ? "Btu/lb-F" : "kJ/kg-K";
                case "DENS": return us ? "lb/ft3" : "kg/m3";
                case "VOL": return us ? "ft3/lb" : "m3/kg";
                case "THMCND": return us ? "Btu/hr-ft-F" : "W/m-K";
                case "JTCOEF": return us ? "F/psi" : "K/MPa";
                case "JTCOEFISO": return us ? "Btu/lb-psi" : "kJ/kg-MPa";
                case "THMEXPCOEF": return us ? "1/F" : "1/K";
                default: throw new ArgumentException("Unknown quantity: " + Quantity);
            }
        }

        public object get_CDens(object UnitsIn, object UnitsOut) { return Out(Q.Dens, IF97.RhoC, UnitsOut); }
        public object get_CPres(object UnitsIn, object UnitsOut) { return Out(Q.Pres, IF97.Pc, UnitsOut); }
        public object get_CTemp(object UnitsIn, object UnitsOut) { return Out(Q.Temp, IF97.Tc, UnitsOut); }
        public object get_CVol(object UnitsIn, object UnitsOut) { return Out(Q.Vol, 1 / IF97.RhoC, UnitsOut); }
        public object get_TriplePtP(object UnitsIn, object UnitsOut) { return Out(Q.Pres, IF97.Pt, UnitsOut); }
        public object get_TriplePtT(object UnitsIn, object UnitsOut) { return Out(Q.Temp, IF97.Tt, UnitsOut); }
    }
}
