/*
 * Creates a Modello, runs solveProblem to read the instance and solve it, then waits for Enter.
 */
using System;


namespace CsharpCplex
{
    class Program
    {
        static void Main(string[] args)
        {
            Modello Progetto = new Modello();
            Progetto.solveProblem();

            Console.Write("<Enter> to exit");
            Console.ReadLine();  //Triggers quit
        }
    }
}
