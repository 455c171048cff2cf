/*
 * Fills the two shared receiver slots from a configuration buffer, then has each one derive its Hz
 * and MHz limits. Byte 1 holds install bits, and from offset 2 each receiver reads twelve bytes:
 * min counts, max counts, step and flags.
 */
using System;

namespace Coyote_Chameleon
{
    public static class RadioConfig
    {
	    public static Receiver[] Receivers = new Receiver[2];

        public static void Load(byte[] data, uint bytes)
        {
            Receivers[0] = new Receiver();
            Receivers[1] = new Receiver();
            int offset = 2;
            for (int i = 0; i < 2; i++)
            {
                Receivers[i] = new Receiver();
                // Bit 0 flags the first receiver and bit 1 the second, so a value of 2 installs
                // only the second.
                if ((data[1] & (i + 1)) != 0) Receivers[i].installed = true;
                else Receivers[i].installed = false;
                // A short buffer ends the whole loop, leaving the remaining fields at zero or
                // false.
                if (bytes - offset < sizeof(UInt32)) break;
                Receivers[i].MinCounts = BitConverter.ToUInt32(data, offset);
                offset += sizeof(UInt32);
                if (bytes - offset < sizeof(UInt32)) break;
                Receivers[i].MaxCounts = BitConverter.ToUInt32(data, offset);
                offset += sizeof(UInt32);
                if (bytes - offset < sizeof(UInt16)) break;
                Receivers[i].Step = BitConverter.ToUInt16(data, offset);
                offset += sizeof(UInt16);
				if (bytes - offset < sizeof(UInt16)) break;
                Receivers[i].Flags = BitConverter.ToUInt16(data, offset);
                offset += sizeof(UInt16);
            }
			
			Receivers[0].Update();
			Receivers[1].Update();
        }
    }
}
