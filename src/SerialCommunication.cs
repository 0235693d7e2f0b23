namespace NorreRen
{
    public class SerialCommunication
    {
        /// <summary>
        /// A 16-bit register value, high byte first as Modbus sends it.
        /// </summary>
        public static int bytesToInt(byte high, byte low)
        {
            return (high << 8) | low;
        }
    }
}
