/*
 * Holds an id and two fcTest2 objects as public fields; ct refers to this instance or to a
 * supplied alternate root.
 */
namespace NordeDex {
    using Vallara.TD.Runtime.SalSystem;
    
    
    public class fcTest : SalFunctionalClass, IfcTest, IVarLookupFunClass {
        
        private IfcTest ct;
        
        public SalDecimal nId_i = new SalDecimal();
        
        /// <summary>
        /// Each fcTest creates two separate fcTest2 instances when it is constructed.
        /// </summary>
        public fcTest2 cTest_i = new fcTest2();
        
        public fcTest2 cTest2_i = new fcTest2();
        
        public fcTest() {
            ct = this;
        }
        
        public fcTest(IfcTest alternateRoot) {
            ct = alternateRoot;
        }
    }
}
