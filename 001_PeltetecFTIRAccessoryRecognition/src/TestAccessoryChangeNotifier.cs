/*
 * Exercises AccessoryChangeNotifier with the flag set: it starts and stops the polling thread and
 * reads the cached properties.
 */
using NUnit.Framework;

namespace Peltetec.FTIR.AccessoryRecognition
{
	[TestFixture]
	public class TestAccessoryChangeNotifier
	{
		private AccessoryChangeNotifier accessoryChangeNotifier;

		private static void doNothing() { }

		[SetUp]
		public void Setup()
		{
			accessoryChangeNotifier = new AccessoryChangeNotifier(true);
		}

		[Test]
		public void TestAddingAndRemovingEvents()
		{
			accessoryChangeNotifier.AddListner(doNothing);
			accessoryChangeNotifier.RemoveListner(doNothing);
		}

		[Test]
		public void TestCallingSampleCompartmentAccessoryMethods()
		{
			// No poll has run on this fresh instance, so these return "" and uint.MaxValue.
			string name = accessoryChangeNotifier.SampleCompartmentAccessoryName;
			uint id = accessoryChangeNotifier.SampleCompartmentAccessoryID;
		}
	}
}
