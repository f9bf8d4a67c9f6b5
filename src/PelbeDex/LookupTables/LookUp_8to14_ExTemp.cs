/*
 * Supplies the LookUp base with a fixed float table, which the constructor copies into Table.
 */
using System.Collections.Generic;

namespace PelbeDex.LookupTables
{
    public class LookUp_8to14_ExTemp : LookUp
    {

        /// <summary>
        /// The table opens with -28 and 4 and a first run of five values. After each NaN comes the
        /// next number, 8, 16, 32, 64 and then 128, and a closing pair of NaNs ends the table.
        /// </summary>
        private float[] LUT8_14 = new float[] {
        -28f,4f,
        19.89163f ,21.70859f ,23.63111f ,25.6612f ,27.80074f ,
        float.NaN,
        8f,
        32.41501f ,37.48639f ,43.0253f ,49.04027f ,55.53801f ,62.52353f ,
        70.00021f ,77.97f ,86.43348f ,95.39f ,104.8378f ,114.7741f ,125.1952f ,
        136.0968f ,147.4736f ,159.3198f ,171.6293f ,184.3952f ,197.6105f ,
        float.NaN,
        16f,
        225.359f ,254.8126f ,285.9064f ,318.5741f ,352.7494f ,388.3662f ,
        425.3596f ,
        float.NaN,
        32f,
        503.2255f ,585.8653f ,672.834f ,763.725f ,858.1701f ,955.8376f ,
        1056.43f ,
        float.NaN,
        64f,
        1265.348f ,1483.108f ,1708.252f ,
        float.NaN,
        128f,
        2176.219f ,2662.271f ,3161.72f ,
        float.NaN,float.NaN};

        public LookUp_8to14_ExTemp()
        {
            List<float> l = new List<float>();
            l.AddRange(LUT8_14);
            Table = l.ToArray();
        }
    }

}
