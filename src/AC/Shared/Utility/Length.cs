/*
 * A length in millimetres, made by explicit cast: (Length)2500.0 holds 2500 mm.
 */
namespace AC.Shared.Utility
{
    // A length, kept in millimetres.
    public struct Length
    {
        public double Millimeters { get; set; }

        public static explicit operator Length(double millimeters)
        {
            return new Length { Millimeters = millimeters };
        }
    }
}
