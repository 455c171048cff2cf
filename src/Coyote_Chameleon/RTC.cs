/*
 * Holds one clock reading in static fields, which any code can read once Load has copied it from a
 * byte buffer.
 */
namespace Coyote_Chameleon
{
    public static class RTC
    {
	    public static byte Second;
	    public static byte Minute;
	    public static byte Hour;
	    public static byte Day;
	    public static byte Month;
	    public static byte Year;
	    public static byte Marker;

        public static void Load(byte[] data, uint bytes)
        {
			// Fields are read in fixed order from byte 0 to byte 6, so data must hold at least
			// seven bytes.
			int index = 0;
			Second = data[index++];
			Minute = data[index++];
			Hour = data[index++];
			Day = data[index++];
			Month = data[index++];
			Year = data[index++];
			Marker = data[index++];
        }
    }
}
