// Part of the stand-in for MXSTEAMALib (see MXSteam.cs): the standard equations for water and
// steam, IAPWS-IF97 regions 1 (liquid), 2 (vapour) and 4 (saturation line), with the IAPWS 2011
// thermal conductivity (without its critical enhancement). Units: MPa, K, kJ/kg, kJ/(kg K),
// m3/kg, W/(m K).
using System;

namespace MXSTEAMALib
{
    internal static class IF97
    {
        public const double R = 0.461526;          // kJ/(kg K)
        public const double Tc = 647.096, Pc = 22.064, RhoC = 322.0;
        public const double Tt = 273.16, Pt = 611.657e-6;
        public const double Mw = 18.015268;        // g/mol

        static readonly int[] I1 = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 8, 8, 21, 23, 29, 30, 31, 32 };
        static readonly int[] J1 = { -2, -1, 0, 1, 2, 3, 4, 5, -9, -7, -1, 0, 1, 3, -3, 0, 1, 3, 17, -4, 0, 6, -5, -2, 10, -8, -11, -6, -29, -31, -38, -39, -40, -41 };
        static readonly double[] N1 = {
            0.14632971213167, -0.84548187169114, -0.37563603672040e1, 0.33855169168385e1, -0.95791963387872,
            0.15772038513228, -0.16616417199501e-1, 0.81214629983568e-3, 0.28319080123804e-3, -0.60706301565874e-3,
            -0.18990068218419e-1, -0.32529748770505e-1, -0.21841717175414e-1, -0.52838357969930e-4, -0.47184321073267e-3,
            -0.30001780793026e-3, 0.47661393906987e-4, -0.44141845330846e-5, -0.72694996297594e-15, -0.31679644845054e-4,
            -0.28270797985312e-5, -0.85205128120103e-9, -0.22425281908000e-5, -0.65171222895601e-6, -0.14341729937924e-12,
            -0.40516996860117e-6, -0.12734301741641e-8, -0.17424871230634e-9, -0.68762131295531e-18, 0.14478307828521e-19,
            0.26335781662795e-22, -0.11947622640071e-22, 0.18228094581404e-23, -0.93537087292458e-25 };

        static readonly int[] J0 = { 0, 1, -5, -4, -3, -2, -1, 2, 3 };
        static readonly double[] N0 = {
            -0.96927686500217e1, 0.10086655968018e2, -0.56087911283020e-2, 0.71452738081455e-1, -0.40710498223928,
            0.14240819171444e1, -0.43839511319450e1, -0.28408632460772, 0.21268463753307e-1 };
        static readonly int[] Ir = { 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4, 5, 6, 6, 6, 7, 7, 7, 8, 8, 9, 10, 10, 10, 16, 16, 18, 20, 20, 20, 21, 22, 23, 24, 24, 24 };
        static readonly int[] Jr = { 0, 1, 2, 3, 6, 1, 2, 4, 7, 36, 0, 1, 3, 6, 35, 1, 2, 3, 7, 3, 16, 35, 0, 11, 25, 8, 36, 13, 4, 10, 14, 29, 50, 57, 20, 35, 48, 21, 53, 39, 26, 40, 58 };
        static readonly double[] Nr = {
            -0.17731742473213e-2, -0.17834862292358e-1, -0.45996013696365e-1, -0.57581259083432e-1, -0.50325278727930e-1,
            -0.33032641670203e-4, -0.18948987516315e-3, -0.39392777243355e-2, -0.43797295650573e-1, -0.26674547914087e-4,
            0.20481737692309e-7, 0.43870667284435e-6, -0.32277677238570e-4, -0.15033924542148e-2, -0.40668253562649e-1,
            -0.78847309559367e-9, 0.12790717852285e-7, 0.48225372718507e-6, 0.22922076337661e-5, -0.16714766451061e-10,
            -0.21171472321355e-2, -0.23895741934104e2, -0.59059564324270e-17, -0.12621808899101e-5, -0.38946842435739e-1,
            0.11256211360459e-10, -0.82311340897998e1, 0.19809712802088e-7, 0.10406965210174e-18, -0.10234747095929e-12,
            -0.10018179379511e-8, -0.80882908646985e-10, 0.10693031879409, -0.33662250574171, 0.89185845355421e-24,
            0.30629316876232e-12, -0.42002467698208e-5, -0.59056029685639e-25, 0.37826947613457e-5, -0.12768608934681e-14,
            0.73087610595061e-28, 0.55414715350778e-16, -0.94369707241210e-6 };
        static readonly double[] N4 = {
            0.11670521452767e4, -0.72421316703206e6, -0.17073846940092e2, 0.12020824702470e5, -0.32325550322333e7,
            0.14915108613530e2, -0.48232657361591e4, 0.40511340542057e6, -0.23855557567849, 0.65017534844798e3 };

        /// <summary>The state at (p, T) in one phase, with what the properties are computed from.</summary>
        public struct State
        {
            public int Region;
            public double P, T;
            public double G, Gp, Gpp, Gt, Gtt, Gpt;   // dimensionless Gibbs energy and its derivatives
            public double Pi, Tau;

            public double V { get { return Pi * Gp * R * T / (P * 1000); } }
            public double H { get { return Tau * Gt * R * T; } }
            public double S { get { return (Tau * Gt - G) * R; } }
            public double Cp { get { return -Tau * Tau * Gtt * R; } }
            public double Cv { get { double a = Gp - Tau * Gpt; return R * (-Tau * Tau * Gtt + a * a / Gpp); } }
            public double Z { get { return Pi * Gp; } }
            /// <summary>Cubic expansion coefficient, 1/K.</summary>
            public double Alpha { get { return (1 - Tau * Gpt / Gp) / T; } }
            /// <summary>Joule-Thomson coefficient (dT/dp) at constant h, K/MPa.</summary>
            public double JouleThomson { get { return V * 1000 * (T * Alpha - 1) / Cp; } }
            /// <summary>Isothermal throttling coefficient (dh/dp) at constant T, kJ/(kg MPa).</summary>
            public double IsothermalJT { get { return V * 1000 * (1 - T * Alpha); } }
        }

        public static State Region1(double p, double t)
        {
            State s = new State();
            s.Region = 1; s.P = p; s.T = t;
            s.Pi = p / 16.53; s.Tau = 1386 / t;
            double a = 7.1 - s.Pi, b = s.Tau - 1.222;
            for (int i = 0; i < N1.Length; i++)
            {
                double n = N1[i]; int I = I1[i], J = J1[i];
                double ai = Math.Pow(a, I), bj = Math.Pow(b, J);
                s.G += n * ai * bj;
                s.Gp += -n * I * Math.Pow(a, I - 1) * bj;
                s.Gpp += n * I * (I - 1) * Math.Pow(a, I - 2) * bj;
                s.Gt += n * ai * J * Math.Pow(b, J - 1);
                s.Gtt += n * ai * J * (J - 1) * Math.Pow(b, J - 2);
                s.Gpt += -n * I * Math.Pow(a, I - 1) * J * Math.Pow(b, J - 1);
            }
            return s;
        }

        public static State Region2(double p, double t)
        {
            State s = new State();
            s.Region = 2; s.P = p; s.T = t;
            s.Pi = p; s.Tau = 540 / t;
            double pi = s.Pi, tau = s.Tau;
            s.G = Math.Log(pi); s.Gp = 1 / pi; s.Gpp = -1 / (pi * pi);
            for (int i = 0; i < N0.Length; i++)
            {
                s.G += N0[i] * Math.Pow(tau, J0[i]);
                s.Gt += N0[i] * J0[i] * Math.Pow(tau, J0[i] - 1);
                s.Gtt += N0[i] * J0[i] * (J0[i] - 1) * Math.Pow(tau, J0[i] - 2);
            }
            double b = tau - 0.5;
            for (int i = 0; i < Nr.Length; i++)
            {
                double n = Nr[i]; int I = Ir[i], J = Jr[i];
                double pii = Math.Pow(pi, I), bj = Math.Pow(b, J);
                s.G += n * pii * bj;
                s.Gp += n * I * Math.Pow(pi, I - 1) * bj;
                s.Gpp += n * I * (I - 1) * Math.Pow(pi, I - 2) * bj;
                s.Gt += n * pii * J * Math.Pow(b, J - 1);
                s.Gtt += n * pii * J * (J - 1) * Math.Pow(b, J - 2);
                s.Gpt += n * I * Math.Pow(pi, I - 1) * J * Math.Pow(b, J - 1);
            }
            return s;
        }

        /// <summary>Saturation pressure, MPa, from 273.15 K to the critical point.</summary>
        public static double SatP(double t)
        {
            if (t < 273.15 || t > Tc) throw new ArgumentOutOfRangeException("T", t, "outside the saturation line");
            double th = t + N4[8] / (t - N4[9]);
            double A = th * th + N4[0] * th + N4[1];
            double B = N4[2] * th * th + N4[3] * th + N4[4];
            double C = N4[5] * th * th + N4[6] * th + N4[7];
            return Math.Pow(2 * C / (-B + Math.Sqrt(B * B - 4 * A * C)), 4);
        }

        /// <summary>Saturation temperature, K, from 611.213 Pa to the critical point.</summary>
        public static double SatT(double p)
        {
            if (p < 611.213e-6 || p > Pc) throw new ArgumentOutOfRangeException("P", p, "outside the saturation line");
            double be = Math.Pow(p, 0.25);
            double E = be * be + N4[2] * be + N4[5];
            double F = N4[0] * be * be + N4[3] * be + N4[6];
            double G = N4[1] * be * be + N4[4] * be + N4[7];
            double D = 2 * G / (-F - Math.Sqrt(F * F - 4 * E * G));
            return (N4[9] + D - Math.Sqrt((N4[9] + D) * (N4[9] + D) - 4 * (N4[8] + N4[9] * D))) / 2;
        }

        /// <summary>Pressure on the boundary between regions 2 and 3, MPa.</summary>
        static double B23(double t)
        {
            return 0.34805185628969e3 - 0.11671859879975e1 * t + 0.10192970039326e-2 * t * t;
        }

        /// <summary>The single-phase state at (p, T); regions 3 and 5 are not covered.</summary>
        public static State At(double p, double t)
        {
            if (p <= 0 || p > 100 || t < 273.15 || t > 1073.15)
                throw new ArgumentOutOfRangeException("P,T", "outside 0-100 MPa, 273.15-1073.15 K");
            if (t <= 623.15)
                return p >= SatP(t) ? Region1(p, t) : Region2(p, t);
            if (t > 863.15 || p <= B23(t))
                return Region2(p, t);
            throw new ArgumentOutOfRangeException("P,T", "near the critical point (region 3), not covered");
        }

        /// <summary>Saturated liquid and vapour at temperature t (up to 623.15 K, where regions 1 and 2 reach).</summary>
        public static void Saturated(double t, out State liquid, out State vapour)
        {
            if (t > 623.15) throw new ArgumentOutOfRangeException("T", t, "saturation above 623.15 K (region 3) is not covered");
            double p = SatP(t);
            liquid = Region1(p, t);
            vapour = Region2(p, t);
        }

        /// <summary>Temperature at pressure p where the single-phase property f equals target; f rises with T.</summary>
        public static double SolveT(double p, double target, Func<State, double> f, double lo, double hi)
        {
            double flo = f(At(p, lo)), fhi = f(At(p, hi));
            if (target < flo || target > fhi) throw new ArgumentOutOfRangeException("value", target, "no state at this pressure");
            for (int i = 0; i < 200 && hi - lo > 1e-9; i++)
            {
                double mid = (lo + hi) / 2;
                if (f(At(p, mid)) < target) lo = mid; else hi = mid;
            }
            return (lo + hi) / 2;
        }

        /// <summary>Pressure at temperature t where the single-phase property f equals target; f falls as p rises.</summary>
        public static double SolveP(double t, double target, Func<State, double> f, double lo, double hi)
        {
            double flo = f(At(lo, t)), fhi = f(At(hi, t));
            if (target > flo || target < fhi) throw new ArgumentOutOfRangeException("value", target, "no state at this temperature");
            for (int i = 0; i < 200 && (hi - lo) > 1e-12 * hi; i++)
            {
                double mid = Math.Sqrt(lo * hi);
                if (f(At(mid, t)) > target) lo = mid; else hi = mid;
            }
            return Math.Sqrt(lo * hi);
        }

        /// <summary>Thermal conductivity, W/(m K), IAPWS 2011 without the critical enhancement.</summary>
        public static double Conductivity(double t, double rho)
        {
            double[] L0 = { 2.443221e-3, 1.323095e-2, 6.770357e-3, -3.454586e-3, 4.096266e-4 };
            double[,] L1 = {
                { 1.60397357, -0.646013523, 0.111443906, 0.102997357, -0.0504123634, 0.00609859258 },
                { 2.33771842, -2.78843778, 1.53616167, -0.463045512, 0.0832827019, -0.00719201245 },
                { 2.19650529, -4.54580785, 3.55777244, -1.40944978, 0.275418278, -0.0205938816 },
                { -1.21051378, 1.60812989, -0.621178141, 0.0716373224, 0, 0 },
                { -2.7203370, 4.57586331, -3.18369245, 1.1168348, -0.19268305, 0.012913842 } };
            double tb = t / Tc, db = rho / RhoC;
            double sum0 = 0;
            for (int k = 0; k < 5; k++) sum0 += L0[k] / Math.Pow(tb, k);
            double lambda0 = Math.Sqrt(tb) / sum0;
            double sum1 = 0;
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 6; j++)
                    sum1 += L1[i, j] * Math.Pow(1 / tb - 1, i) * Math.Pow(db - 1, j);
            return lambda0 * Math.Exp(db * sum1) * 1e-3;
        }
    }
}
