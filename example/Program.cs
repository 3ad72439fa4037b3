/*
 * Runs one command from the command line in the open, build, execute, close order DbActions needs:
 * args[0] selects the database, args[1] the command type, args[2] the execution option and args[3]
 * the SQL text.
 */
using System;
using System.Data;
using System.Linq;

using ZenmeNix.DataBase;
using ZenmeNix.DataBase.DTO;

namespace ZenmeNix.Exemplo
{
    /// <summary>
    /// Chamada da DbActions com os argumentos do README.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            DbActions db = new DbActions(1, int.Parse(args[0]));
            db.OpenConnection();
            // Each argument from the fifth on becomes a parameter; splitting with a limit of 2
            // keeps any later '=' inside the value, and every value is passed as a string.
            db.BuildCommand(int.Parse(args[1]), args.Skip(4).Select(arg => arg.Split('=', 2))
                .Select(par => new ParamDTO { NomeParametro = par[0], ValorParametro = par[1] }).ToList(), args[3]);
            if (args[2] == "3")
            {
                DataTable dtDados = new DataTable();
                db.ExecuteCommand(ref dtDados);
                foreach (DataRow row in dtDados.Rows)
                    Console.WriteLine(string.Join(" | ", row.ItemArray));
            }
            else
                Console.WriteLine(db.ExecuteCommand(int.Parse(args[2])));
            db.CloseConnection();
        }
    }
}
