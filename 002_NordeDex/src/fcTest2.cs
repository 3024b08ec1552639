/*
 * Holds one name string, which starts empty; cu refers to this instance unless a different root is
 * passed to the constructor.
 */
namespace NordeDex {
    using Vallara.TD.Runtime.SalSystem;
    
    
    public class fcTest2 : SalFunctionalClass, IfcTest2, IVarLookupFunClass {
        
        private IfcTest2 cu;
        
        public string sName_i = string.Empty;
        
        public fcTest2() {
            cu = this;
        }
        
        public fcTest2(IfcTest2 alternateRoot) {
            cu = alternateRoot;
        }
    }
}
