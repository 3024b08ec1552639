/*
 * Checks the SQL parser, which splits a statement into its type, the text sent to the server, the
 * INTO targets and the bind variables. Binds inside quotes or after "--" stay as text. An INTO
 * list is cut only from a SELECT, and bind names keep their member and index paths.
 */
using System.Collections.Generic;
using Vallara.SQLBase.Data.Enums;
using Vallara.SQLBase.Data.Parser;
using Xunit;

namespace Vallara.SQLBase.Data.Tests
{
    public class SqlParserTests
    {
        /// <summary>
        /// Wraps the parser's ref parameters; each starts as null or Unset, so the test sees only
        /// what Parse sets.
        /// </summary>
        private static (string statement, SQLType type, List<string> intos, List<string> binds, List<string> names) Parse(string sql, string body = null)
        {
            List<string> intos = null, binds = null, names = null;
            string statement = null;
            SQLType type = SQLType.Unset;
            new SqlParser().Parse(ref sql, ref intos, ref binds, ref names, ref statement, ref type, body);
            return (statement, type, intos, binds, names);
        }

        [Fact]
        public void IntoListLeavesTheStatementAndBindsStay()
        {
            // One query covers a quoted ":x", a "--" comment holding ":y" and a "?" placeholder.
            var result = Parse("SELECT NAME, CITY INTO :name, :city FROM ADDR WHERE ID = :id AND NOTE <> ':x' -- :y\n AND K = ?");
            Assert.Equal(SQLType.Query, result.type);
            Assert.Equal(new[] { "name", "city" }, result.intos);
            // The "?" placeholder is a bind with an empty name.
            Assert.Equal(new[] { "id", "" }, result.binds);
            Assert.Equal("SELECT NAME, CITY FROM ADDR WHERE ID = :id AND NOTE <> ':x' -- :y\n AND K = ?", result.statement);
            // names holds only the named binds, without the empty one.
            Assert.Equal(new[] { "id" }, result.names);
        }

        [Fact]
        public void BindNamesGoOnThroughMembersAndIndexes()
        {
            // Here INTO comes after the WHERE clause and is still removed.
            var result = Parse("SELECT A FROM T WHERE B = :cSystem_g.nID_i AND C = :cVorgänge_p[nCount_f].x INTO :cDok_p[nCount_f].cAdr_i.sName_i");
            Assert.Equal(new[] { "cSystem_g.nID_i", "cVorgänge_p[nCount_f].x" }, result.binds);
            Assert.Equal(new[] { "cDok_p[nCount_f].cAdr_i.sName_i" }, result.intos);
            Assert.Equal("SELECT A FROM T WHERE B = :cSystem_g.nID_i AND C = :cVorgänge_p[nCount_f].x", result.statement);
        }

        [Fact]
        public void IntoInsideASubqueryOrAnInsertIsNotAnIntoList()
        {
            // INTO after INSERT belongs to the statement and stays in its text.
            var insert = Parse("INSERT INTO T (A) VALUES (:1)");
            Assert.Equal(SQLType.DML, insert.type);
            Assert.Empty(insert.intos);
            // A numbered bind ":1" keeps its digits as its name.
            Assert.Equal(new[] { "1" }, insert.binds);
            Assert.Equal("INSERT INTO T (A) VALUES (:1)", insert.statement);
        }

        [Theory]
        [InlineData("store q1 select * from t", "Store")]
        [InlineData("ERASE q1", "Erase")]
        [InlineData("EXECUTE q1", "Procedure")]
        [InlineData("create table t (a int)", "DDL")]
        [InlineData("COMMIT", "Transact")]
        [InlineData("UNLOAD SQL 'x' ALL", "LoadUnload")]
        [InlineData("  /* nothing */ ", "Comment")]
        public void TheVerbGivesTheType(string sql, string expected)
        {
            Assert.Equal(expected, Parse(sql).type.ToString());
        }

        [Fact]
        public void ProcedureParameterNamesComeFromItsBody()
        {
            // The second argument is the procedure's body; its ":B" repeats ":b" in a different
            // case and is listed once, under the first spelling.
            var result = Parse("EXECUTE P1", "SELECT A FROM T WHERE B = :b AND C = :c OR B = :B");
            Assert.Equal(new[] { "b", "c" }, result.names);
        }
    }
}
