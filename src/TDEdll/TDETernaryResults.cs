/*
 * Static, shared holders for one ternary system's results: property and phase lists, a native
 * ternary pointer, three formula strings, and a Hashtable with a parallel ArrayList.
 */
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace TDEdll
{
    public class TDETernaryResults
    {
        public static ArrayList m_TernaryPropertyArr;
        public static ArrayList m_Ternaryphase;
        public static unsafe CTernary* myTernary;
        public static unsafe sbyte* Formula1;
        public static unsafe sbyte* Formula2;
        public static unsafe sbyte* Formula3;
        public static Hashtable TernarypropArr;
        public static ArrayList m_TernarypropArr;

    }

    /// <summary>
    /// One measured point: y_Prop with five variables, six uncertainties, its native citation, and
    /// an accept value.
    /// </summary>
    class TernaryDataArr
    {
        public double y_Prop;
        public double x1_X1, x2_X2, x3_T, x4_P, x5_Y2, unc, unc_x1, unc_x2, unc_T, unc_P, unc_Y2;
        public unsafe CDataSet* citation;
        public string citeindex;
        public int accept;
    }

    /// <summary>
    /// Has exactly the same fields as MixDataPosition, including the varname and ExpArray lists,
    /// which are created empty for every instance.
    /// </summary>
    class TernaryDataPosition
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
