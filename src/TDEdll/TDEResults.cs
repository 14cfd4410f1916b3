/*
 * Static, shared holders for one compound's results: property and phase lists, the default models,
 * a native connection-table pointer that starts null, the formula, and the compound pointer.
 */
using System.Collections;
using System.Collections.Generic;
using ATL;

namespace TDEdll
{
    public class TDEResults
    {
        public static ArrayList m_PropertyArr;
        public static ArrayList m_phase;
        public static unsafe ConTableType* m_ConTable = null;
        public static ArrayList m_defaultModelArr;
        public static unsafe sbyte* Formula;
        public static unsafe CCompound* myComp;
        public static Hashtable propArr;
        public static ArrayList m_propArr;
    }
    /// <summary>
    /// One measured point: a value y with two variables x1 and x2, an uncertainty, its native
    /// citation, and an accept value.
    /// </summary>
    class DataArr
    {

        public double y;
        public double x1, x2;
        public double unc;
        public unsafe CDataSet* citation;
    public string citeindex;
        public int accept;
    };
    /// <summary>
    /// One property entry: its phase, its model names and units, native parameter values, and three
    /// lists (ExpArray, EvaArray and CalArray), each created empty for every instance.
    /// </summary>
    class DataPosition
    {

        public int position;

        public string phase;
        public string ApParam;
        public string modelname;
        public string ApProperty;
        public string desProp;
        public string desPara;
        public string propUnit;

        public int numelem;
        public unsafe double* parvalue;
        public double uncertainty;

        public int nvar;
        public List<string> varname = new List<string>();
        public List<string> elemUnit = new List<string>();

        public ArrayList ExpArray = new ArrayList();
        public ArrayList EvaArray = new ArrayList();
        public ArrayList CalArray = new ArrayList();

        public unsafe CModel* modelused;
    };
}
