/*
 * Holds one fixed table of float values in a private array and, when an instance is constructed,
 * hands a copy of it to the Table member inherited from LookUp; nothing else in the class reads or
 * changes the data.
 */
using System.Collections.Generic;

namespace PelbeDex.LookupTables
{
    public class LookUp_2_0__2_3um : LookUp
    {

        /// <summary>
        /// The literal has this layout: two leading numbers, then a run of rising values, and each
        /// NaN closes a run and is followed by one number that opens the next run. Those numbers
        /// double from 4 up to 128, and two NaNs in a row end the data. Values keep rising across
        /// run boundaries too, for example 2.150620E-03 and then 2.701380E-03.
        /// </summary>
        private float[] LUT2_0__2_3um = new float[] {
        -26f,2f,
        1.866190E-06f,2.304950E-06f,2.837430E-06f,3.481630E-06f,4.258600E-06f,
        5.192890E-06f,6.313060E-06f,7.652250E-06f,9.248810E-06f,1.114700E-05f,
        1.339780E-05f,1.605970E-05f,1.919980E-05f,2.289480E-05f,2.723200E-05f,
        3.231100E-05f,3.824470E-05f,4.516110E-05f,5.320490E-05f,6.253950E-05f,
        7.334860E-05f,8.583890E-05f,1.002420E-04f,1.168190E-04f,1.358570E-04f,
        1.576830E-04f,1.826550E-04f,2.111750E-04f,2.436870E-04f,2.806840E-04f,
        3.227120E-04f,3.703720E-04f,4.243290E-04f,4.853140E-04f,5.541300E-04f,
        6.316610E-04f,7.188750E-04f,8.168300E-04f,9.266860E-04f,1.049710E-03f,
        1.187270E-03f,1.340880E-03f,1.512170E-03f,1.702910E-03f,1.915030E-03f,
        2.150620E-03f,float.NaN,4f,
        2.701380E-03f,3.375540E-03f,4.196730E-03f,5.192340E-03f,6.393960E-03f,
        7.837880E-03f,9.565640E-03f,1.162460E-02f,1.406850E-02f,1.695820E-02f,
        2.036250E-02f,2.435850E-02f,2.903290E-02f,3.448230E-02f,4.081460E-02f,
        4.814940E-02f,5.661940E-02f,6.637120E-02f,7.756630E-02f,9.038220E-02f,
        1.050140E-01f,1.216730E-01f,1.405940E-01f,1.620280E-01f,1.862520E-01f,
        2.135620E-01f,2.442820E-01f,2.787600E-01f,3.173720E-01f,3.605220E-01f,
        4.086420E-01f,4.621990E-01f,5.216910E-01f,5.876470E-01f,6.606370E-01f,float.NaN,
        8f,
        8.301660E-01f,1.035570E+00f,1.282810E+00f,1.578520E+00f,1.930090E+00f,
        2.345680E+00f,2.834290E+00f,3.405750E+00f,4.070780E+00f,4.841050E+00f,
        5.729140E+00f,6.748630E+00f,7.914100E+00f,9.241120E+00f,1.074630E+01f,
        1.244730E+01f,1.436290E+01f,1.651280E+01f,1.891790E+01f,2.159990E+01f,
        2.458190E+01f,2.788790E+01f,3.154280E+01f,3.557260E+01f,float.NaN,
        16f,
        4.486590E+01f,5.599560E+01f,6.920380E+01f,8.474660E+01f,1.028930E+02f,
        1.239220E+02f,1.481260E+02f,1.758020E+02f,2.072590E+02f,2.428080E+02f,
        2.827680E+02f,3.274600E+02f,3.772060E+02f,4.323300E+02f,4.931560E+02f,
        5.600050E+02f,6.331960E+02f,float.NaN,
        32f,
        7.998570E+02f,9.955950E+02f,1.222760E+03f,1.483580E+03f,1.780130E+03f,
        2.114340E+03f,2.487960E+03f,2.902590E+03f,3.359640E+03f,3.860360E+03f,
        4.405820E+03f,4.996950E+03f,5.634500E+03f,6.319070E+03f,float.NaN,
        64f,
        7.831080E+03f,9.535190E+03f,1.143180E+04f,1.351990E+04f,1.579690E+04f,
        1.825970E+04f,2.090380E+04f,2.372460E+04f,2.671680E+04f,float.NaN,
        128f,
        3.319300E+04f,4.028620E+04f,4.794960E+04f,float.NaN,float.NaN
        };

        public LookUp_2_0__2_3um()
        {
            List<float> l = new List<float>();
            l.AddRange(LUT2_0__2_3um);
            // List.ToArray returns a new array, so edits made through Table leave the private
            // field untouched.
            Table = l.ToArray();
        }
    }
}
