/*
 * Holds a flow configuration of four integer settings and four parallel 128-entry tables, filled
 * either line by line from text replies or all at once from a binary block. ParseLine updates only
 * the part that a given line names, so a complete state comes from a params line plus points and
 * coeffs lines covering the needed index ranges. ParseModbusResponse overwrites every field in one
 * call, and Equals compares every field.
 */
namespace NorreRen
{
    /// <summary>
    /// A class to hold and parse flow parameters
    /// </summary>
    public class FlowParams
    {
        /// <summary>
        /// The flow parameters
        /// </summary>
        public int radarHeight;
        public int radarXOffset;
        public int numPoints;
        public int numKPoints;
        public short[] pointHeight;
        public ushort[] pointOffset;
        public short[] kPointHeight;
        public ushort[] kCoeffVal;

        /// <summary>
        /// The tables always have 128 slots, whatever the counts say, and Equals and
        /// ParseModbusResponse both rely on that size.
        /// </summary>
        public FlowParams()
        {
            numPoints = 0;
            numKPoints = 0;
            pointHeight = new short[128];
            pointOffset = new ushort[128];
            kPointHeight = new short[128];
            kCoeffVal = new ushort[128];
        }


        /// <summary>
        /// Override the Equals method to check if this and param obj are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>is equal or not</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            FlowParams d = obj as FlowParams;

            // Return false if obj is not a FlowParams object
            if (d == null)
            {
                return false;
            }

            if (numKPoints != d.numKPoints ||
                numPoints != d.numPoints ||
                radarHeight != d.radarHeight ||
                radarXOffset != d.radarXOffset)
                return false;
            // Slots beyond numPoints or numKPoints are compared too, so stale entries outside the
            // counted range make two objects unequal.
            for (int i = 0; i < 128; i++)
            {
                if (pointHeight[i] != d.pointHeight[i] ||
                pointOffset[i] != d.pointOffset[i] ||
                kPointHeight[i] != d.kPointHeight[i] ||
                kCoeffVal[i] != d.kCoeffVal[i])
                return false;
            }
            return true;
        }      

        public bool ParseLine(string line)
        {
            if (line.StartsWith("# flow_params"))
            {
                // Splitting on both ':' and ',' turns "# flow_params:100,5,3,2" into inputs[1..4]
                // = 100, 5, 3, 2; a missing field throws IndexOutOfRangeException and a
                // non-numeric one throws FormatException.
                string[] inputs = line.Split(":,".ToCharArray());

                radarHeight = int.Parse(inputs[1]);
                radarXOffset = int.Parse(inputs[2]);
                numPoints = int.Parse(inputs[3]);
                numKPoints = int.Parse(inputs[4]);
                return true;
            }
            if (line.StartsWith("# flow_points"))
            {
                string[] inputs = line.Split(":,".ToCharArray());
                int startIndex = int.Parse(inputs[1]);
                int endIndex = int.Parse(inputs[2]);
                // The end index is exclusive: for "# flow_points:0,2,10,20,11,21", length is 2,
                // and the pairs (10,20) and (11,21) land in slots 0 and 1.
                int length = endIndex - startIndex;
                // The last field read is inputs[2 + 2*length], so a line with too few fields is
                // rejected before any slot changes.
                if (inputs.Length <= 2 + 2 * length)
                    return false;
                // Slots startIndex through endIndex-1 must fall within the 128-entry tables; an
                // end index not above the start writes nothing and still returns true.
                for (int i = 1; i < length + 1; i++)
                {
                    pointHeight[startIndex + i - 1] = short.Parse(inputs[1 + 2 * i]);
                    pointOffset[startIndex + i - 1] = ushort.Parse(inputs[1 + 2 * i + 1]);
                }
                return true;
            }
            if (line.StartsWith("# flow_coeffs"))
            {
                string[] inputs = line.Split(":,".ToCharArray());
                int startIndex = int.Parse(inputs[1]);
                int endIndex = int.Parse(inputs[2]);
                int length = endIndex - startIndex;
                if (inputs.Length <= 2 + 2 * length)
                    return false;
                for (int i = 1; i < length+1; i++)
                {
                    kPointHeight[startIndex + i - 1] = short.Parse(inputs[1 + 2 * i]);
                    kCoeffVal[startIndex + i - 1] = ushort.Parse(inputs[1 + 2 * i + 1]);
                }
                return true;
            }
            // Acknowledgement replies count as handled but change no state, and any other line
            // returns false.
            if (line.StartsWith("set_flow_points:OK") || 
                line.StartsWith("set_flow_coeffs:OK") || 
                line.StartsWith("set_flow_params:OK"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects at least 1032 bytes: four two-byte header values at offsets 0 to 7, then four
        /// blocks of 128 two-byte values starting at offsets 8, 264, 520 and 776, so pointOffset[0]
        /// comes from bytes 264 and 265.
        /// </summary>
        public void ParseModbusResponse(byte[] fpData) {
            radarHeight = SerialCommunication.bytesToInt(fpData[0],fpData[1]);
            radarXOffset = SerialCommunication.bytesToInt(fpData[2], fpData[3]);
            numPoints = SerialCommunication.bytesToInt(fpData[4], fpData[5]);
            numKPoints = SerialCommunication.bytesToInt(fpData[6], fpData[7]);

            for (int i = 0; i < 128; i++)
            {
                // The casts keep the low 16 bits of each result, giving a signed value for heights
                // and an unsigned one for offsets and coefficients.
                pointHeight[i] = (short)SerialCommunication.bytesToInt(fpData[i * 2 + 8],fpData[i * 2 + 9]);
                pointOffset[i] = (ushort)SerialCommunication.bytesToInt(fpData[(i + 128) * 2 + 8], fpData[(i + 128) * 2 + 9]);
                kPointHeight[i] = (short)SerialCommunication.bytesToInt(fpData[(i + 256) * 2 + 8], fpData[(i + 256) * 2 + 9]);
                kCoeffVal[i] = (ushort)SerialCommunication.bytesToInt(fpData[(i + 384) * 2 + 8], fpData[(i + 384) * 2 + 9]);
            }
        }
    }
}
