using MySql.Data.MySqlClient;

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

using ZenmeNix.DataBase.DTO;

namespace ZenmeNix.DataBase
{
    /// <summary>
    /// Esta classe auxiliam na execução de queries no banco de dados.
    /// Disponibiliza métodos prontos para execução de comandos no banco de dados.
    /// </summary>
    public class DbActions
    {
        private MySqlCommand cmd;
        private MySqlConnection conn;
        private MySqlDataAdapter sda;
        private string dbConn = "";
       
        public DbActions(int tipoConexao, int tipoBanco)
        {
            conn = new MySqlConnection();
            switch (tipoConexao)
            {
                // Only tipoConexao 1 assigns a connection string; any other value leaves it empty.
                // A missing entry in ConnectionStrings makes the lookup throw
                // NullReferenceException.
                case 1:
                    // A tipoBanco outside 1 to 3 leaves dbConn as its initial empty value.
                    if (tipoBanco == 1)
                        dbConn = ConfigurationManager.ConnectionStrings["ConnectionMySqlProducao"].ConnectionString;
                    else if (tipoBanco == 2)
                        dbConn = ConfigurationManager.ConnectionStrings["ConnectionMySqlHomologacao"].ConnectionString;
                    else if (tipoBanco == 3)
                        dbConn = ConfigurationManager.ConnectionStrings["ConnectionMySqlProducaoSIGEE"].ConnectionString;

                    conn.ConnectionString = dbConn;
                    break;
            }
        }

        /// <summary>
        /// Método que abre um conexão com o banco de dados;
        /// </summary>
        public void OpenConnection()
        {
            // Opens only from Closed, so repeated calls on an open connection do nothing.
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
        }

        /// <summary>
        /// Método que monta comando SQL a ser executado;
        /// </summary>
        public void BuildCommand(int tipoCommando, List<ParamDTO> listParametros, string query)
        {
            // Each call replaces the previous command, so only the last one built is executed.
            cmd = new MySqlCommand(query, conn);

            // Any other tipoCommando keeps the default CommandType.Text.
            switch (tipoCommando)
            {
                case 1:
                    cmd.CommandType = CommandType.StoredProcedure;
                    break;
                case 2:
                    cmd.CommandType = CommandType.Text;
                    break;
            }

            if (listParametros != null)
            {
                foreach (ParamDTO param in listParametros)
                {
                    // AddWithValue infers the MySQL type from the runtime value of ValorParametro.
                    cmd.Parameters.AddWithValue(param.NomeParametro, param.ValorParametro);
                }
            }
        }

        /// <summary>
        /// Método que executa um comando SQL do tipo NonQuery ou Scalar de acordo com o comando passado por parametro;
        /// </summary>
        /// <param name="opcao">
        /// 1 - Non Query
        /// 2 - Scalar
        /// </param>
        public int ExecuteCommand(int opcao)
        {
            switch (opcao)
            {
                case 1:
                    return cmd.ExecuteNonQuery();
                case 2:
                    object valor = cmd.ExecuteScalar();
                    // A query returning no rows yields null, which Convert.ToInt32 also turns into
                    // 0.
                    return valor == DBNull.Value ? 0 : Convert.ToInt32(valor);
                default:
                    // Unknown options return 0 without running the command.
                    return 0;
            }

        }

        /// <summary>
        /// Método que executa o método MySqlCommand, retornado os dados no DataTable passado por parametro;
        /// </summary>
        public void ExecuteCommand(ref DataTable dtDados)
        {
            sda = new MySqlDataAdapter(cmd);
            // Fill opens and closes a closed connection itself, and appends rows to dtDados.
            sda.Fill(dtDados);
        }

        /// <summary>
        /// Método que desconecta do banco e zera variáveis;
        /// </summary>
        public void CloseConnection()
        {
            if (conn.State == ConnectionState.Open)
                conn.Close();

            if (conn != null)
                conn.Dispose();

            if (cmd != null)
                cmd.Dispose();

            if (sda != null)
                sda.Dispose();
        }
    }
}
