/*
 * Describes a scan setup as nested fixed arrays: up to four receivers, each with up to four
 * channels.
 */
namespace Coyote_Chameleon
{
    public class ScanRequirements
    {
        public byte NumberOfReceivers;
        /// <summary>
        /// Only the array is created; its four slots start null, so each RxRequirements, and in
        /// turn each ChannelRequirements, must be assigned before use.
        /// </summary>
        public RxRequirements[] Rx = new RxRequirements[4];
    }
    public class RxRequirements
    {
        public short MaximumVehicleSpeed;
        public byte SpeedUnits;
        public short EffectiveSamplingRate;
        public ChannelRequirements[] Channel = new ChannelRequirements[4];
    }
    public class ChannelRequirements
    {
        public bool inuse;
        public short Rate;
        public short Samples;
        public short LambdaX100;
    }
}
