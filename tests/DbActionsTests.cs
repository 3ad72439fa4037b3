/*
 * Integration tests that run DbActions against a live MariaDB in the open, build, execute, close
 * order. xUnit builds a new instance for each test, so the constructor opens a fresh connection
 * and recreates the temporary table item, which belongs to that connection. Each test therefore
 * starts with an empty table, and Dispose closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Xunit;

using ZenmeNix.DataBase;
using ZenmeNix.DataBase.DTO;

namespace ZenmeNix.Tests
{
    /// <summary>
    /// Testes da DbActions no MariaDB de db/start-mariadb.sh.
    /// </summary>
    public class DbActionsTests : IDisposable
    {
        private readonly DbActions db = new DbActions(1, 2);

        public DbActionsTests()
        {
            db.OpenConnection();
            Executar(2, 1, "CREATE OR REPLACE TEMPORARY TABLE item (nome VARCHAR(9), qtd INT)");
        }

        public void Dispose() => db.CloseConnection();

        private int Executar(int tipoCommando, int opcao, string query)
        {
            db.BuildCommand(tipoCommando, new List<ParamDTO>
            {
                new ParamDTO { NomeParametro = "@nome", ValorParametro = "caneta" },
                new ParamDTO { NomeParametro = "@qtd", ValorParametro = 3 }
            }, query);
            return db.ExecuteCommand(opcao);
        }

        [Theory]
        [InlineData(1, "producao")]
        [InlineData(2, "homologacao")]
        [InlineData(3, "sigee")]
        public void TipoBancoAbreOBancoDaConnectionString(int tipoBanco, string banco)
        {
            // A separate instance leaves the fixture's connection untouched; tipoBanco 1, 2 and 3
            // are expected to reach the producao, homologacao and sigee databases.
            DbActions outro = new DbActions(1, tipoBanco);
            outro.OpenConnection();
            outro.BuildCommand(2, null, "SELECT DATABASE()");
            DataTable dtDados = new DataTable();
            outro.ExecuteCommand(ref dtDados);
            outro.CloseConnection();
            Assert.Equal(banco, dtDados.Rows[0][0]);
        }

        [Fact]
        public void NonQueryRetornaLinhasAfetadas()
        {
            Assert.Equal(2, Executar(2, 1, "INSERT INTO item VALUES (@nome, @qtd), ('lapis', 1)"));
        }

        [Fact]
        public void StoredProcedureRecebeOsParametros()
        {
            // The procedure's nome and qtd receive the bound @nome and @qtd, so calling it inserts
            // caneta with 3.
            Executar(2, 1, "CREATE OR REPLACE PROCEDURE inserir(nome TEXT, qtd INT) INSERT INTO item VALUES (nome, qtd)");
            Executar(1, 1, "inserir");
            Assert.Equal(3, Executar(2, 2, "SELECT qtd FROM item WHERE nome = 'caneta'"));
        }

        [Fact]
        public void ScalarEDataTableTrazemOsDados()
        {
            // SUM over the empty table is NULL, which option 2 is expected to report as 0; after
            // the insert the sum is 3 + 4 = 7.
            Assert.Equal(0, Executar(2, 2, "SELECT SUM(qtd) FROM item"));
            Executar(2, 1, "INSERT INTO item VALUES (@nome, @qtd), ('lapis', 4)");
            Assert.Equal(7, Executar(2, 2, "SELECT SUM(qtd) FROM item"));
            DataTable dtDados = new DataTable();
            db.BuildCommand(2, null, "SELECT * FROM item");
            db.ExecuteCommand(ref dtDados);
            Assert.Equal(2, dtDados.Rows.Count);
        }

        [Fact]
        public void OpcaoDesconhecidaRetornaZeroSemExecutar()
        {
            // A COUNT of 0 afterwards shows that option 9 did not run the insert.
            Assert.Equal(0, Executar(2, 9, "INSERT INTO item VALUES ('x', 1)"));
            Assert.Equal(0, Executar(2, 2, "SELECT COUNT(*) FROM item"));
        }
    }
}
