namespace AC.Shared.Geometry
{
    // A 4x4 matrix, its cells row by row, that transforms a point as a row vector:
    // p' = p * M, with the translation in the fourth row.
    public class Matrix4
    {
        public Matrix4(double[] cells)
        {
            Cells = (double[])cells.Clone();
        }

        public static Matrix4 Identity => new Matrix4(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        public double[] Cells { get; }

        public void Transpose()
        {
            for (int row = 0; row < 4; row++)
            {
                for (int column = row + 1; column < 4; column++)
                {
                    double cell = Cells[row * 4 + column];
                    Cells[row * 4 + column] = Cells[column * 4 + row];
                    Cells[column * 4 + row] = cell;
                }
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            double[] m = Cells;
            return new Vector3(
                p.X * m[0] + p.Y * m[4] + p.Z * m[8] + m[12],
                p.X * m[1] + p.Y * m[5] + p.Z * m[9] + m[13],
                p.X * m[2] + p.Y * m[6] + p.Z * m[10] + m[14]);
        }
    }
}
