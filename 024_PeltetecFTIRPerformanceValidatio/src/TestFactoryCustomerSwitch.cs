using NUnit.Framework;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// test the factory mode switch for specifications filename
    /// </summary>
    [TestFixture]
    public class TestFactoryCustomerSwitch
    {
        /// <summary>
        /// create a energy test specification, test the file name
        /// of the Customer mode, then switch to factory - check that 
        /// the filename changes accordingly
        /// </summary>
        [Test]
        public void TestCustomerSwitch()
        {
            // A new specification is in customer mode until FactoryMode is set.
            EnergyTestSpecification x = new EnergyTestSpecification("EnergyTest");
            // it is custonmer by default
            Assert.AreSame("Specifications.xml", x.GetSpecificationFileName());
            // switch
            x.FactoryMode = true;
            // AreSame checks that the same string instance is returned, not just an equal string,
            // so both names must come back as literals.
            Assert.AreSame("Specifications_Factory.xml", x.GetSpecificationFileName());
        }
    }
}
