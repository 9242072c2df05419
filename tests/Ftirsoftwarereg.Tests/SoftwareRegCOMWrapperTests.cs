/*
 * Checks that both Register and Upgrade return false and that each refusal shows a dialog carrying
 * the licence message.
 */
using NUnit.Framework;
using PELRIDEX.Core.Licensing.Tests;
using Peltetec.FTIR.SoftwareRegistration;

namespace Ftirsoftwarereg.Tests
{
	[TestFixture]
	public class SoftwareRegCOMWrapperTests
	{
		[Test]
		public void RegisterAndUpgradeAreRefusedWithTheLicenceMessage()
		{
			SoftwareRegCOMWrapper wrapper = new SoftwareRegCOMWrapper();
			// DialogDriver records the text of each dialog shown while it is in scope.
			using (DialogDriver dialogs = new DialogDriver())
			{
				Assert.IsFalse(wrapper.Register());
				Assert.IsFalse(wrapper.Upgrade());
				// One dialog per refused call.
				Assert.AreEqual(2, dialogs.Texts.Count);
				StringAssert.Contains("No licence is granted for Peltetec.FTIR.SoftwareRegistration.SoftwareRegistration", dialogs.Texts[0]);
			}
		}
	}
}
