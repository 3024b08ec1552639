/*
 * Holds two decimals, a code string and a date as public fields, with no methods; cw refers to
 * this instance or a supplied alternate root.
 */
namespace NordeDex {
    using Vallara.TD.Runtime.SalSystem;
    
    
    public class fcTickerDokument : SalFunctionalClass, IfcTickerDokument, IVarLookupFunClass {
        
        private IfcTickerDokument cw;
        
        public SalDecimal nDokID_i = new SalDecimal();
        
        public SalDecimal nDokTyp_i = new SalDecimal();
        
        public string sMcode_i = string.Empty;
        
        /// <summary>
        /// The date is kept both as sDatum_i text and as dDatum_i, and nothing in this class keeps
        /// the two in step.
        /// </summary>
        public string sDatum_i = string.Empty;
        
        public SalDate dDatum_i = new SalDate();
        
        public fcTickerDokument() {
            cw = this;
        }
        
        public fcTickerDokument(IfcTickerDokument alternateRoot) {
            cw = alternateRoot;
        }
    }
}
