/*
 * Builds and initializes an ASTMCollectMeasurement and a blank specification, with no assertions.
 */
using NUnit.Framework;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	[TestFixture]
	public class AstmGraphsTest
	{
		[Test]
		public void CreateGraph()
		{
			var astm = new ASTMCollectMeasurement();
			astm.Initialize();
			var specs = new BaseSpecification("");
		}
	}
}
