using System.Collections.Generic;
using System.Linq;

namespace PelbeDex.LookupTables
{
    /// <summary>
    /// Base for lookup tables stored as one flat float array. Column 1 is never stored: it starts
    /// at the first element and grows by a step size for each entry. Column 2 values are stored in
    /// order. Both columns must rise with the index, or the scan below stops in the wrong place.
    /// </summary>
    public abstract class LookUp
    {
        /// <summary>
        /// Layout: [column-1 start, step, first column-2 value, column-2 values..., NaN, new step,
        /// column-2 values..., NaN, NaN]. A single NaN changes the step and two NaNs in a row end
        /// the table. A table without the double NaN makes an above-range input run past the end
        /// and throw IndexOutOfRangeException.
        /// </summary>
        protected float[] Table;

        /// <summary>
        /// Compute the interpolated value from the lookup, searching either by the values in the first column or the values in the second column.
        /// </summary>
        /// <param name="Input">Value to look up</param>
        /// <param name="Reverse">If true, search by the values in the second column and return the interpolated first column
        /// value.  If false, search by the values in the first column and return the interpolated second column value.</param>
        /// <returns>Interpolated lookup value.</returns>
        public float Crunch(float Input, bool Reverse)
        {
            // catch null tables
            if (Table == null)
            {
                // A derived class that never sets Table gives NaN for every input.
                return float.NaN;
            }

            // c and e hold the lower end of the bracketing interval, and region and pin hold the
            // upper end. Interpolation happens between the two.
            float c = float.NaN, e = float.NaN;
            bool found = false;
            // Cursor into Table. It only moves forward, so one call costs time linear in the table
            // length.
            int i = 0;

            // The first three elements form a header: column-1 start, initial step and the
            // column-2 value at that start. The table needs at least these three.
            float region = Table[i++];
            float offset = Table[i++];
            float pin = Table[i++];

            // if given data is below the lookup range...
            // return the range limit
            if (Reverse)
            {
                // Below range, reverse lookup returns the column-1 start. For the 2.0-2.25 table
                // that is 0 for any input up to 1.424122E-05.
                if (Input <= pin)
                {
                    return region;
                }
            }
            else
            {
                // Below range, forward lookup returns the first column-2 value.
                if (Input <= region)
                {
                    return pin;
                }
            }

            // while closest lookup table entry is not yet found
            while (!found)
            {
                // set up for the reverse lookup: range is in second (output) column 
                if (Reverse)
                {
                    // set aside the input and output values below the current range
                    c = region; // the lower range in column 1
                    // These are set on every pass, including passes that only read a new step.
                    // Since region and pin don't change on those passes, the bracket stays
                    // correct.
                    e = pin;  // the lower range in column 2

                    // a NaN marks a new step size, get it out of the table
                    if (float.IsNaN(Table[i]))
                    {
                        // Step past the first NaN to see whether the next element is a new step or
                        // the second NaN that ends the table.
                        ++i;
                        // if both values are NaN, we've hit the end of the lookup
                        if (float.IsNaN(Table[i]))
                        {
                            // if we've made it here, the value is not in the LUT
                            return region;
                        }
                        else // read the new column-1 step size
                        {
                            // The step applies from the next data value onward. In the 2.0-2.25
                            // table, column 1 goes 0, 4, ... 140 in steps of 4, then 148, 156, ...
                            // in steps of 8.
                            offset = Table[i++];
                        }
                    }
                    else // it's tabular data
                    {
                        // step the region (column-1) value by the current step size ...
                        region += offset;

                        // ... and read the next column-2 value into pin
                        pin = Table[i++];

                        // if the input is equal to the current column-2 value, return the column-1 value.
                        if (Input == pin)
                        {
                            // An exact hit returns the table point directly without interpolating.
                            // This also avoids dividing by zero below.
                            return region;
                        }

                        // if the input is between the current ends of the range, set there is a match...
                        if (Input < pin)
                        {
                            // The first column-2 value above the input closes the bracket. The
                            // previous point (c, e) is the lower end.
                            found = true;
                        }
                    }
                }
                else // set up for the forward lookup: range is in first (input) column
                {
                    // set aside the input and output values below the current range
                    c = region; // the lower range in column 1
                    e = pin; // the lower range in column 2

                    // a NaN marks a new step size, get it out of the table
                    if (float.IsNaN(Table[i]))
                    {
                        // Same end check as the reverse branch. Above range, the forward lookup
                        // returns the last column-2 value.
                        i = i + 1;
                        // if both values are NaN, we've hit the end of the lookup
                        if (float.IsNaN(Table[i]))
                        {
                            // if we've made it here, the value is not in the LUT
                            return pin;
                        }
                        else // read the new column-1 step size
                        {
                            // A new step size only changes spacing from here on. The column-1
                            // value already reached stays where it is.
                            offset = Table[i++];
                        }
                    }
                    else // it's tabular data
                    {
                        // step the region (column-1) value by the current step size ...
                        region += offset;

                        // ... and read the next column-2 value into pin
                        pin = Table[i++];

                        // if the input is equal to the current column-1 value, return the column-2 value.
                        if (Input == region)
                        {
                            // An exact hit on a column-1 point returns its column-2 value.
                            return pin;
                        }

                        // if the input is between the current ends of the range, set there is a match...
                        if (Input < region)
                        {
                            // region is now the first column-1 point above the input, and c is the
                            // point before it.
                            found = true;
                        }
                    }
                }
            }
            // compute the return (Y) value
            if (Reverse)
            {
                // Linear interpolation of column 1 from the column-2 input. Adjacent column-2
                // values must differ, or pin - e is zero.
                return (region - ((pin - Input) * (region - c)) / (pin - e));
            }
            else
            {
                // Linear interpolation of column 2. Example for the 2.0-2.25 table with input 2:
                // c=0, e=1.424122E-05, region=4, pin=2.02266E-05. The result is 2.02266E-05 - (2 *
                // 5.98538E-06) / 4 ≈ 1.723391E-05.
                return (pin - ((region - Input) * (pin - e)) / (region - c));
            }
        }

    }


    /// <summary>
    /// Lookup for the 2.0-2.25 band. Column 1 starts at 0 with step 4, and the step doubles at each
    /// NaN up to 128.
    /// </summary>
    public class LookUp_2_0__2_25um : LookUp
    {
        /// <summary>
        /// Column-2 values must rise strictly within and across step blocks. Each block must end in
        /// a NaN followed by a step, and the whole table must end in two NaNs.
        /// </summary>
        private float[] LUT2_0__2_25um = new float[]{
            0f,4f,1.424122E-05f,2.02266E-05f,2.844541E-05f,3.962691E-05f,5.470487E-05f,7.48653E-05f,0.0001016033f,0.0001367859f,0.0001827378f,0.0002423225f,0.00031905f,0.0004171965f,
            0.000541938f,0.0006995061f,0.0008973575f,0.001144372f,0.001451066f,0.00182984f,0.002295245f,0.002864228f,0.0035565632f,0.004395074f,0.005406086f,0.006619866f,
            0.008070996f,0.00979887f,0.011848163f,0.014269804f,0.017120537f,0.020464727f,0.024374224f,0.028929442f,0.034219766f,0.040344820f,0.047414608f,0.055550833f,
            float.NaN,8f,0.075571744f,0.10164492f,0.13525057f,0.17814344f,0.23238607f,0.3003825f,0.3849188f,0.489192f,0.6168543f,0.77204263f,0.9594273f,1.1842375f,
            1.452297f,1.77008f,2.1447132f,2.584026f,3.0965776f,3.6917143f,float.NaN,16f,5.1708713f,7.1121926f,9.619842f,12.811995f,16.82105f,21.79368f,
            27.890863f,35.287286f,44.17113f,54.743404f,67.21722f,81.81683f,98.77657f,118.34f,float.NaN,32f,166.29417f,227.76886f,304.93088f,
            399.983f,515.1324f,652.5562f,814.37274f,1002.62006f,1219.25f,1466.0586f,1744.7467f,float.NaN,64f,2403.8608f,3207.2542f,4163.327f,
            5278.2627f,6556.143f,7999.268f,9608.313f,11382.597f,13320.443f,float.NaN,128f,17674.799f,22642.188f,28186.732f,34268.902f,
            40848.96f,float.NaN, float.NaN
            };

        /// <summary>
        /// Table gets its own array built from the field, so Crunch reads only Table.
        /// </summary>
        public LookUp_2_0__2_25um()
        {
            var ltable = new List<float>();
            ltable.AddRange(LUT2_0__2_25um);
            this.Table = ltable.ToArray();

        }
    }

    /// <summary>
    /// Lookup for the 2.0-2.375 band. Column 1 starts at 0 with step 2, and the step doubles at
    /// each NaN up to 128.
    /// </summary>
    public class LookUp_2_0__2_375um : LookUp
    {
        /// <summary>
        /// Same layout as the 2.0-2.25 table: start 0, step 2, first column-2 value, then rising
        /// values with NaN and step separators, ending in two NaNs.
        /// </summary>
        private float[] LUT2_0__2_375um = { 
            0.000000000000000000000000e+000f,
            0.200000000000000000000000e+001f,
            4.406590315395402908325195e-005f,
            5.216530160843767225742340e-005f,
            6.160577644687145948410034e-005f,
            7.258469123579561710357666e-005f,
            8.532425116095691919326782e-005f,
            1.000747521384619176387787e-004f,
            1.171177808567881584167480e-004f,
            1.367691980256885290145874e-004f,
            1.593823434086516499519348e-004f,
            1.853493109061568975448608e-004f,
            2.151110322959721088409424e-004f,
            2.491590648796409368515015e-004f,
            2.880339557863771915435791e-004f,
            3.323421441018581390380859e-004f,
            3.827510564029216766357422e-004f,
            4.399989055842161178588867e-004f,
            5.049023521691560745239258e-004f,
            5.783613608778640627861023e-004f,
            6.613635248504579067230225e-004f,
            7.549994205497205257415771e-004f,
            8.604600606486201286315918e-004f,
            9.790536970831453800201416e-004f,
            1.112213055603206157684326e-003f,
            1.261501969397068023681641e-003f,
            1.428622124344110488891602e-003f,
            1.615443988703191280364990e-003f,
            1.823970023542642593383789e-003f,
            2.056424273261427879333496e-003f,
            2.315166546031832695007324e-003f,
            2.602822473272681236267090e-003f,
            2.922170000000000000000000e-003f,
             float.NaN,
            0.400000000000000000000000e+001f,
            3.668332379311323165893555e-003f,
            4.580948222428560256958008e-003f,
            5.691730137914419174194336e-003f,
            7.037360873073339462280273e-003f,
            8.660097233951091766357422e-003f,
            1.060841278541088104248047e-002f,
            1.293784845620393753051758e-002f,
            1.571129634976387023925781e-002f,
            1.900057378411293029785156e-002f,
            2.288663573563098907470703e-002f,
            2.746059745550155639648438e-002f,
            3.282503783702850341796875e-002f,
            3.909463807940483093261719e-002f,
            4.639739543199539184570313e-002f,
            5.487591028213500976562500e-002f,
            6.468817591667175292968750e-002f,
            7.600942254066467285156250e-002f,
            8.903238177299499511718750e-002f,
            1.039695143699645996093750e-001f,
            1.210547834634780883789063e-001f,
            1.405443698167800903320313e-001f,
            1.627162545919418334960938e-001f,
            1.878746747970581054687500e-001f,
            2.163516581058502197265625e-001f,
            2.485075592994689941406250e-001f,
            2.847309410572052001953125e-001f,
            3.254423737525939941406250e-001f,
            3.710950016975402832031250e-001f,
            4.221799969673156738281250e-001f,
            4.792214035987854003906250e-001f,
            5.427815914154052734375000e-001f,
            6.134656667709350585937500e-001f,
            6.919192671775817871093750e-001f,
            7.788294553756713867187500e-001f,
             float.NaN,
            0.800000000000000000000000e+001f,
            9.809994101524353027343750e-001f,
            1.226416230201721191406250e+000f,
            1.522322177886962890625000e+000f,
            1.876812100410461425781250e+000f,
            2.298894882202148437500000e+000f,
            2.798511505126953125000000e+000f,
            3.386647701263427734375000e+000f,
            4.075322151184082031250000e+000f,
            4.877615928649902343750000e+000f,
            5.807790756225585937500000e+000f,
            6.881216526031494140625000e+000f,
            8.114522933959960937500000e+000f,
            9.525479316711425781250000e+000f,
            1.113321018218994140625000e+001f,
            1.295786094665527343750000e+001f,
            1.502130031585693359375000e+001f,
            1.734615039825439453125000e+001f,
            1.995683193206787109375000e+001f,
            2.287854003906250000000000e+001f,
            2.613805007934570312500000e+001f,
            2.976360000000000000000000e+001f,
            3.378430000000000000000000e+001f,
            3.823069763183593750000000e+001f,
             float.NaN,
            0.160000000000000000000000e+002f,
            4.852892303466796875000000e+001f,
            6.092643737792968750000000e+001f,
            7.570986175537109375000000e+001f,
            9.318306732177734375000000e+001f,
            1.136659507751464843750000e+002f,
            1.374913482666015625000000e+002f,
            1.650070037841796875000000e+002f,
            1.965722351074218750000000e+002f,
            2.325517807006835937500000e+002f,
            2.733225784301757812500000e+002f,
            3.192680000000000000000000e+002f,
            3.707710000000000000000000e+002f,
            4.282230000000000000000000e+002f,
            4.920132446289062500000000e+002f,
            5.625295410156250000000000e+002f,
            6.401621093750000000000000e+002f,
            7.252946166992187500000000e+002f,
            8.183065185546875000000000000e+002f,
             float.NaN,
            0.320000000000000000000000e+002f,
            1.029459381103515625000000e+003f,
            1.276526708984375000000000e+003f,
            1.562269409179687500000000e+003f,
            1.889291381835937500000000e+003f,
            2.260007324218750000000000e+003f,
            2.676636474609375000000000e+003f,
            3.141196777343750000000000e+003f,
            3.655490234375000000000000e+003f,
            4.221107421875000000000000e+003f,
            4.839460937500000000000000e+003f,
            5.511707031250000000000000e+003f,
            6.238861328125000000000000e+003f,
            7.021728515625000000000000e+003f,
            7.860940000000000000000000e+003f,
             float.NaN,
            0.640000000000000000000000e+002f,
            9.710130859375000000000000e+003f,
            1.178839062500000000000000e+004f,
            1.409560156250000000000000e+004f,
            1.662988281250000000000000e+004f,
            1.938793750000000000000000e+004f,
            2.236510000000000000000000e+004f,
            2.555625000000000000000000e+004f,
            2.895535937500000000000000e+004f,
            3.255601562500000000000000e+004f,
             float.NaN,
            0.128000000000000000000000e+003f,
            4.033400000000000000000000e+004f,
            4.883418750000000000000000e+004f,
            5.800062500000000000000000e+004f,
             float.NaN,
             float.NaN  
            };
        /// <summary>
        /// Table is filled the same way as the 2.0-2.25 table.
        /// </summary>
        public LookUp_2_0__2_375um()
        {
            var ltable = new List<float>();
            ltable.AddRange(LUT2_0__2_375um);
            this.Table = ltable.ToArray();
        }
    }
}
