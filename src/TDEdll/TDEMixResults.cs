/*
 * Static, process-wide holders for one mixture's results: property and phase lists, a native
 * mixture pointer, two formula strings, and a Hashtable with a parallel ArrayList. Every caller
 * shares the same values.
 */
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace TDEdll
{
    public class TDEMixResults
    {
        public static ArrayList m_MixPropertyArr;
        public static ArrayList m_Mixphase;
        public static unsafe CMixture* myMix;
        public static unsafe sbyte* Formula1;
        public static unsafe sbyte* Formula2;
        public static Hashtable MixpropArr;
        public static ArrayList m_MixpropArr;

    }

    /// <summary>
    /// One measured point: the value y_Prop with three variables, an uncertainty for the value and
    /// for each variable, its native citation, and an accept value.
    /// </summary>
    class MixDataArr
    {
        public double y_Prop;
        public double x1_X1, x2_T, x3_P, unc, unc_x1, unc_T, unc_P;
        public unsafe CDataSet* citation;
        public string citeindex;
        public int accept;
    }

    /// <summary>
    /// Describes one property entry with display strings, its variable names, and ExpArray for its
    /// points.
    /// </summary>
    class MixDataPosition
    {
        public int position;

        public string desProp;
        public string desPropShort;
        public string propNameIdx;
        public string phaseVarIdx;
        public string authorIdx;

        public string ApParam;
        public string ApProperty;
        public string TheCitation;
        public string Year;
        public string TRange;
        public string PRange;
        public string propUnit;

        public int nvar;
        public List<string> varname = new List<string>();
        

        public ArrayList ExpArray = new ArrayList();

        public int IsFromDataSetForm;
        public int IsoTP;
        public bool ptxy;
    }

}
