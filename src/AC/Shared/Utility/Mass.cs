namespace AC.Shared.Utility
{
    // A mass, kept as the value it was given.
    public struct Mass
    {
        public double Value { get; private set; }

        public static explicit operator Mass(double value)
        {
            return new Mass { Value = value };
        }
    }
}
