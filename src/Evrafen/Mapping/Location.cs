namespace Evrafen.Mapping
{
    /// <summary>
    /// A position in degrees.
    /// </summary>
    public class Location
    {
        public double latitude;
        public double longitude;
    }
}
