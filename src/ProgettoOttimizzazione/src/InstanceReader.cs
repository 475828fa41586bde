using System;
using System.IO;

namespace CsharpCplex
{
    /// <summary>
    /// Reads the cost matrix from "data.txt". The number of values on the first line fixes n, and
    /// the file must then have at least n lines, each with at least n values.
    /// </summary>
    class InstanceReader
    {
        /// <summary>
        /// Metodo per la lettura del file in input e inserimento della matrice di costi (c)
        /// </summary>
        /// <param name="c">Matrice di costi</param>
        /// <param name="n">numero elementi</param>
        public void readData(out double[,] c, ref int n)
        {
            int i, j;
            StreamReader reader;
            char[] delimiterChars = { ' ' };
            string line;
            string[] parts;

            i = 0;
            n = 0;
            // I is the counter for how many numbers we have read, because arrays aren't dynamically sized in .NET.
            c = new double[0, 0];

            // First, we open the file. Don't forget to change the path if needed.
            //in caso di necessità reimpostare il percorso del file in input
            reader = new StreamReader("data.txt");



            do
            {
                line = reader.ReadLine();
                parts = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                if (n == 0)
                {
                    //primo caso, dimensioni matrice
                    n = parts.Length;
                    // With n tokens on the first line, c is n x n. Extra tokens on later lines are
                    // ignored. A first line with no tokens leaves n = 0, so the loop stops after
                    // one pass with an empty matrix.
                    c = new double[n, n];
                }
                //matrice c
                for (j = 0; j < n; j++)
                {
                    c[i, j] = Convert.ToDouble(parts[j]);
                }
                i++;
            } while (i < n);


            reader.Close();
            Console.WriteLine("[readData] Istanza letta");
        }

        private void readGeoData(double[] x, double[] y)
        {
            int i = 0, j = 0;
            double[] lati = new double[10], longi = new double[10];
            double PI = 3.141592;
            double deg = 0;
            double min = 0;

            // The integer part is read as degrees and the fraction as minutes. The factor 5/3
            // turns minutes/100 into degrees/100, so 45.30 gives 45 + 0.5 = 45.5 degrees, then
            // radians.
            deg = Math.Round(x[i]);
            min = x[i] - deg;
            lati[i] = PI * (deg + 5.0 * (min / 3.0)) / 180.0;


            deg = Math.Round(y[i]);
            min = (y[i]) - deg;
            longi[i] = PI * (deg + 5.0 * (min / 3.0)) / 180.0;



            double RRR = 6378.388;
            double q1 = Math.Cos(longi[i] - longi[j]);
            double q2 = Math.Cos(lati[i] - lati[j]);
            double q3 = Math.Cos(lati[i] + lati[j]);
            // Adding 1.0 before truncating makes a positive distance 12.3 become 13.
            int dij = (int)(RRR * Math.Acos(0.5 * ((1.0 + q1) * q2 - (1.0 - q1) * q3)) + 1.0);
        }
    }
}
