using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

namespace CsharpCplex
{
    /// <summary>
    /// Class Model
    /// </summary>
    public class Modello
    {

        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string filename);

        //unmanaged code, il percorso passato può essere cambiato in .dll o .dll.dll a seconda delle necessità
        [DllImport("CplexManager")]
        private static extern int CallCplex(int rowCount, // numero di vincoli
                                            int colCount, // numero di archi
                                            int nzCount, // numero di elementi non nulli nella matrice
                                            int maxMin, // tipo di problema: minimizzazione o massimizzazione
                                            int isMip, // mip o lp
                                            double[] cost, // matrice dei costi
                                            double[] lb, // lower bounds
                                            double[] ub, // upper bounds
                                            int[] matbeg, // posizione di inizio di ogni colonna in matind e matval
                                            int[] matind, // indici di riga dei valori diversi da zero della matrice dei vincoli
                                            double[] matval, // array dei valori diversi da zero della matrice dei vincoli
                                            double[] rhs, // termini noti
                                            byte[] sense, // free <=, >=(byte string array)
                                            byte[] ctype, // must be string like this: "CCBB"-- Variable types, 'C': Continuous 'B' Binary, 'I' Integer
                                            out double pObjval, // valore ottimo ritorno
                                            double[] sol, // sol ritorno array
                                            double[] duals // price array
                                            );

        public double[,] c;
        public int n;

        public void solveProblem()
        {
            InstanceReader r = new InstanceReader();
            r.readData(out c, ref n);

            makeModel();
        }

        //attributi per la creazione del modello
        int isMip = 1;                 // Se è a 1 allora il problema è intero di tipo MIP
        string problemName = "TspTest"; // Problem name string
        int colCount = 0;             // Number of columns (variables)
        int rowCount = 0;             // Number of rows (constraints)
        int nzCount = 0;              // Number of non-zero matrix elements
        string objName = "obj";       // Objective function name
        int objsense = 1;             // minimizzazione

        //caratteristiche var decisionali
        int rangeCount = 0;       //No range vincoli
        double objconst = 0;


        string colType = "";      // List of modeling variable names, used for the MIP problem : un insieme di caratteri per definire le variabili decisionali
        string rowType = "";      // il tipo del vincolo <=, >=, =, no vincolo

        // Columns (decision variables)
        double[] objCoeffs;          // objective variable coefficients
        double[] lowerBounds;        // lower bounds donfigurazione variabili
        double[] upperBounds;        // upper bounds
        string[] colNames;            // Array of column (variable) names
        int baseX, baseXi, baseY, baseNu;     // Indexes of base value for each variable

        // Rows (constraints)
        string[] rowNames;            // Array of row (constraint) names
        double[] rhsValues;            // t.n.

        // Matrix information (by column)
        int[] matrixBegin;           // begin position of columns in "matrixIndex" and "matrixValues"
        int[] matrixCount;           // number of elements in each column of the matrix
        int[] matrixIndex;           // array of matrix non-zero row indexes
        double[] matrixValues;       // array of matrix non-null coefficient values

        public void makeModel()
        {

            int status = 0;
            double objval = -1;
            Console.WriteLine("Building model for problem " + problemName);

            // Setup of data panel: columns, matrix and row defs
            setColVars();
            setMatrixVars();

            Console.WriteLine("Model built, going to solve");

            double[] solution = new double[colCount];
            double[] duals = new double[rowCount];


            // Solve Problem and display results on console

            try
            {

                // Passes the model column by column. matrixBegin, matrixIndex and matrixValues
                // must stay consistent with nzCount and colCount, and colType and rowType need one
                // character per column and per row.
                status = CallCplex(rowCount, colCount, nzCount,
                    objsense, isMip, objCoeffs,
                    lowerBounds, upperBounds,
                    matrixBegin, matrixIndex, matrixValues,
                    rhsValues, ConvertStringToByteArray(rowType), ConvertStringToByteArray(colType),
                    out objval, solution, duals);

            }
            catch (Exception ex)
            {
                // If the call throws, status stays 0 and objval stays -1, so the default branch
                // prints those values.
                Console.WriteLine("[makeModel] errore: " + ex.Message);
            }

            //verifica che stato risolutivo
            switch (status)
            {
                // Only status 103 is reported as infeasible. Every other code falls to the default
                // message.
                case 103:
                    Console.WriteLine("Infeaible, status=" + status);
                    break;
                default:
                    Console.WriteLine("Finito, status=" + status + " obj=" + objval);
                    break;
            }
        }

        /// <summary>
        /// Imposta valori per le variabili decisioni nel modello
        /// </summary>
        private void setColVars()
        {
            int i, j;
            // There is one variable per ordered pair (i, j), stored at index n*i + j. For n = 3,
            // x1-2 is column 5.
            colCount = n * n;

            objCoeffs = new double[colCount];
            lowerBounds = new double[colCount];
            upperBounds = new double[colCount];
            colNames = new string[colCount];

            // Defs of variables X  : costi, minimo, massimo, tipologia, nome var decisionale
            baseX = 0;
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    objCoeffs[n * i + j] = c[i, j];
                    lowerBounds[n * i + j] = 0;
                    upperBounds[n * i + j] = 1;
                    // colType gets one 'B' per column, in the same order as the column indexes.
                    colType = colType + "B";
                    colNames[n * i + j] = "x" + i + "-" + j;
                }
            }
        }

        /// <summary>
        /// imposta i valori per i vincoli della proprià matrice
        /// </summary>
        private void setMatrixVars()
        {
            int i, j, d;
            List<Dictionary<int, double>> matrix = new List<Dictionary<int, double>>(); //Matrice Dinamica
            Dictionary<int, double> constraint;

            //Variabili di supporto per verificare ogni singolo vincolo
            List<string> aux_rowNames = new List<string>(); //Nomi Vincoli
            List<double> aux_rhsValues = new List<double>(); //Termini Noti

            //vincoli cover
            for (i = 0; i < n; i++)
            {
                constraint = new Dictionary<int, double>(); //Riga i-esima vincoli
                for (j = 0; j < n; j++)
                {

                    // Cover row i sums x[i,j] over all j and must equal 1 ("E", rhs 1). Each
                    // column appears only in the row of its own i, so nzCount ends at n*n.
                    constraint.Add(n * i + j, 1);
                    nzCount++;
                }
                matrix.Add(constraint);
                rowType = rowType + "E";
                aux_rowNames.Add("Cover" + i);
                aux_rhsValues.Add(1);
                rowCount++;
            }

            //Assegnazione Termini Noti e Nomi Vincoli
            rowNames = aux_rowNames.ToArray();
            rhsValues = aux_rhsValues.ToArray();

            //Assegnazione Valori per l'oggetto: simile a cplex
            matrixBegin = new int[colCount + 1];
            matrixCount = new int[colCount];
            matrixIndex = new int[nzCount];
            matrixValues = new double[nzCount];

            d = 0;
            // Converts the row dictionaries to column-major form. Entries are removed once copied,
            // so matrix is empty afterwards.
            for (j = 0; j < colCount; j++)
            {
                matrixBegin[j] = d;
                for (i = 0; i < rowCount; i++)
                {
                    if (matrix[i].ContainsKey(j))
                    {
                        matrixIndex[d] = i;
                        matrixValues[d] = matrix[i][j];
                        matrix[i].Remove(j);
                        d++;
                    }
                }
                matrixCount[j] = d - matrixBegin[j];
            }
            // The final entry must equal nzCount. Every column has exactly one nonzero here, so
            // nzCount equals colCount. For n = 3: matrixBegin = 0..9 and matrixIndex =
            // 0,0,0,1,1,1,2,2,2.
            matrixBegin[colCount] = colCount; //si aspettano n+1 valori, dove n è il numero di colonne
        }
        //aux methods
        private byte[] ConvertStringToByteArray(string s)
        {
            // Each char is cast to a byte, keeping only its low 8 bits, so only single-byte
            // characters such as 'B' and 'E' survive unchanged.
            byte[] b = new byte[s.Length];
            char[] c = s.ToCharArray();

            for (int i = 0; i < s.Length; i++)
                b[i] = (byte)c[i];

            return b;
        }

        /// <summary>
        /// Each string becomes a row of sizemax + 1 bytes, zero-padded so it ends with '\0'. A
        /// string longer than sizemax overruns the row and throws.
        /// </summary>
        private byte[,] ConvertStringArrayToByte2DArray(string[] s, int sizemax)
        {
            byte[,] b = new byte[s.Length, sizemax + 1];

            for (int i = 0; i < s.Length; i++)
            {
                char[] c = s[i].ToCharArray();
                for (int j = 0; j < s[i].Length; j++)
                {
                    b[i, j] = (byte)c[j];
                }
                for (int j = s[i].Length; j < sizemax + 1; j++)
                {
                    b[i, j] = 0x00; //[misura delle strighe interne + '\0']
                }
            }
            return b;
        }
    }
}
