namespace LoadVectors
{
    /// <summary>
    /// A load defined over a part of a frame element
    /// </summary>
    internal class LoadVector
    {
        public double Start;
        public double End;
        public double StartValue;
        public double EndValue;
        public double Offset;
        public double Length;
        public double Factor;

        public LoadVector()
        {
        }
    }
}
