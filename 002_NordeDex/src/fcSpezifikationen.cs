/*
 * Holds five string arrays as public fields and has no methods of its own; the private cs field
 * refers either to this instance or to the root passed to the second constructor.
 */
namespace NordeDex {
    using Vallara.TD.Runtime.SalSystem;
    
    
    public class fcSpezifikationen : SalFunctionalClass, IfcSpezifikationen, IVarLookupFunClass {
        
        private IfcSpezifikationen cs;
        
        /// <summary>
        /// All five arrays are built with the same Bounds arguments, with index 0 as the lower
        /// bound.
        /// </summary>
        public SalArray<string> sBranchen_i = new SalArray<string>(new Bounds(0, 2147483648L));
        
        public SalArray<string> sTouren_i = new SalArray<string>(new Bounds(0, 2147483648L));
        
        public SalArray<string> sAD_i = new SalArray<string>(new Bounds(0, 2147483648L));
        
        public SalArray<string> sLieferart_i = new SalArray<string>(new Bounds(0, 2147483648L));
        
        public SalArray<string> sBereich_i = new SalArray<string>(new Bounds(0, 2147483648L));
        
        public fcSpezifikationen() {
            cs = this;
        }
        
        public fcSpezifikationen(IfcSpezifikationen alternateRoot) {
            cs = alternateRoot;
        }
    }
}
