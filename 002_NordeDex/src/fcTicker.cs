/*
 * Loads up to fourteen ID/label rows from a database query into numbered fields and records a
 * rights flag. Init opens the query through a fcSqlHandle kept in a per-call context. It then
 * calls FetchNextTicker fourteen times and copies each fetched row into the next nTicker/sTicker
 * pair. The nested context class at holds the bind targets that the query writes into. Only Init
 * assigns the ticker fields and bBereich_i, so before it runs they hold zero, empty strings and
 * false.
 */
namespace NordeDex {
    using Vallara.TD.Runtime.Database;
    using Vallara.TD.Runtime.Flat;
    using Vallara.TD.Runtime.SalSystem;
    using Vallara.TD.Runtime.Web;
    
    
    public class fcTicker : SalFunctionalClass, IfcTicker, IVarLookupFunClass {
        
        private IfcTicker cv;
        
        public SalDecimal nTicker1 = new SalDecimal();
        
        public SalDecimal nTicker2 = new SalDecimal();
        
        public SalDecimal nTicker3 = new SalDecimal();
        
        public SalDecimal nTicker4 = new SalDecimal();
        
        public SalDecimal nTicker5 = new SalDecimal();
        
        public SalDecimal nTicker6 = new SalDecimal();
        
        public SalDecimal nTicker7 = new SalDecimal();
        
        public SalDecimal nTicker8 = new SalDecimal();
        
        public SalDecimal nTicker9 = new SalDecimal();
        
        public SalDecimal nTicker10 = new SalDecimal();
        
        public SalDecimal nTicker11 = new SalDecimal();
        
        public SalDecimal nTicker12 = new SalDecimal();
        
        public SalDecimal nTicker13 = new SalDecimal();
        
        public SalDecimal nTicker14 = new SalDecimal();
        
        /// <summary>
        /// sTickerN holds the BEZ text of the row whose ID went into the nTickerN field with the
        /// same number.
        /// </summary>
        public string sTicker1 = string.Empty;
        
        public string sTicker2 = string.Empty;
        
        public string sTicker3 = string.Empty;
        
        public string sTicker4 = string.Empty;
        
        public string sTicker5 = string.Empty;
        
        public string sTicker6 = string.Empty;
        
        public string sTicker7 = string.Empty;
        
        public string sTicker8 = string.Empty;
        
        public string sTicker9 = string.Empty;
        
        public string sTicker10 = string.Empty;
        
        public string sTicker11 = string.Empty;
        
        public string sTicker12 = string.Empty;
        
        public string sTicker13 = string.Empty;
        
        public string sTicker14 = string.Empty;
        
        public bool bBereich_i = false;
        
        public fcTicker() {
            cv = this;
        }
        
        public fcTicker(IfcTicker alternateRoot) {
            cv = alternateRoot;
        }
        
        public virtual SalDecimal Init() {
            // A new context on each call gives every Init run its own bind variables and SQL
            // handle object.
            at ctx = new at(this);
            SalDecimal nReturn = (SalDecimal)0m;
            ctx.nID_f = new SalDecimal();
            ctx.nInd_f = new SalDecimal();
            ctx.sBez_f = string.Empty;
            ctx.cSql_f = new fcSqlHandle();
            
            // The SQL text is written to session.sErrorSql first and then executed from there. Its
            // INTO names, nID_f and sBez_f, match the fields of the at context passed as
            // SalContext.
            Globals session = (Globals)(object)GlobalSessionState.Get;
            session.sErrorSql = "SELECT\tID, BEZ\r\nFROM\tSYSADM.ST02_RECHERCHEN\r\nWHERE\tID < -1\r\nORDER BY BEZ\r\nINTO\t:nID_f, :sBez_f";
            try {
                SqlHandle hSql = ctx.cSql_f.GetHandle();
                SqlStatement statement = new SqlStatement(true);
                statement.SQLStatement = session.sErrorSql;
                Sql.PrepareAndExecute(hSql, statement, new SalContext(ctx), true);
            } catch (SalSqlException) {
                GlobalDefinitions.Fehler((SalDecimal)10014m);
            }
            
            // Each fetch fills ctx.nID_f and ctx.sBez_f, and a slot is assigned only when its
            // fetch returns true. Rows come in BEZ order: with three rows, slots 1 to 3 take them,
            // and if the later fetches return false, slots 4 to 14 keep their earlier values. Rows
            // after the fourteenth are never fetched.
            if (FetchNextTicker(ctx)) {
                nTicker1 = ctx.nID_f;
                sTicker1 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker2 = ctx.nID_f;
                sTicker2 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker3 = ctx.nID_f;
                sTicker3 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker4 = ctx.nID_f;
                sTicker4 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker5 = ctx.nID_f;
                sTicker5 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker6 = ctx.nID_f;
                sTicker6 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker7 = ctx.nID_f;
                sTicker7 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker8 = ctx.nID_f;
                sTicker8 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker9 = ctx.nID_f;
                sTicker9 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker10 = ctx.nID_f;
                sTicker10 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker11 = ctx.nID_f;
                sTicker11 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker12 = ctx.nID_f;
                sTicker12 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker13 = ctx.nID_f;
                sTicker13 = ctx.sBez_f;
            }
            if (FetchNextTicker(ctx)) {
                nTicker14 = ctx.nID_f;
                sTicker14 = ctx.sBez_f;
            }
            
            // Any nonzero result from RechtAlleBereiche sets bBereich_i to true, and zero sets it
            // to false.
            bBereich_i = (decimal)session.cSystem_g.RechtAlleBereiche() != decimal.Zero;
            // Disconnect runs after the fourteenth fetch even if the query failed; nReturn is
            // returned unchanged as 0.
            ctx.cSql_f.Disconnect();
            return nReturn;
        }
        
        /// <summary>
        /// Wraps one FetchNext on the context's handle and returns its result. On SalSqlException
        /// it reports error 10014 and returns false, which leaves that slot unassigned. nInd_f is
        /// passed by ref and receives a value that Init never reads.
        /// </summary>
        private bool FetchNextTicker(at ctx) {
            try {
                return Sql.FetchNext(ctx.cSql_f.GetHandle(), ref ctx.nInd_f, new SalContext(ctx), true);
            } catch (SalSqlException) {
                GlobalDefinitions.Fehler((SalDecimal)10014m);
                return false;
            }
        }
        
        /// <summary>
        /// Per-call variable scope, passed as SalContext; its field names match the query's INTO
        /// placeholders.
        /// </summary>
        private class at : SalFunctionContext {
            
            public SalDecimal nID_f;
            
            public SalDecimal nInd_f;
            
            public string sBez_f;
            
            public fcSqlHandle cSql_f;
            
            public at(IVariableLookup pCtx) : 
                    base(pCtx) {
            }
        }
    }
}
