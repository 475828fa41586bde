/*
 * Checks that Modello.solveProblem reads data.txt from the current working directory and prints
 * its status and objective, by running it in a fresh temporary folder while the console output is
 * captured.
 */
using System;
using System.IO;
using CsharpCplex;
using Xunit;

namespace ProgettoOttimizzazione.Tests
{
    public class ModelloTests
    {
        [Fact]
        public void solveProblemRisolveIlDataTxtDellaCartellaDiLavoro()
        {
            string cartella = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(cartella);
            // Three rows of three values with uneven spacing between them.
            File.WriteAllText(Path.Combine(cartella, "data.txt"), "4  2 7\n3 9   5\n8  6 1\n");
            string precedente = Directory.GetCurrentDirectory();
            // Console.Out and the working directory are process-wide, so both are saved here and
            // restored in the finally block.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Directory.SetCurrentDirectory(cartella);
                Console.SetOut(output);
                new Modello().solveProblem();
            }
            finally
            {
                Console.SetOut(console);
                // The original directory is restored before the folder is deleted, because some
                // platforms refuse to remove the current directory.
                Directory.SetCurrentDirectory(precedente);
                Directory.Delete(cartella, true);
            }

            // minimo di ogni riga: 2 + 3 + 1
            Assert.Contains("Finito, status=101 obj=6", output.ToString());
        }
    }
}
