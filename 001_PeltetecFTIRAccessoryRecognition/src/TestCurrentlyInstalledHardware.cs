/*
 * Builds a four-entry accessory list and small in-memory hardware lists, then checks how
 * CurrentlyInstalledHardware resolves names, IDs and types per slot without reading the
 * instrument. The list-taking constructor replaces the class's static state, so each setup
 * overrides whatever an earlier test left.
 */
using System;
using NUnit.Framework;
using Interop.VORTEXHARDWARELib;

namespace Peltetec.FTIR.AccessoryRecognition
{
	[TestFixture]
	public class TestCurrentlyInstalledHardware
	{
		private AccessoryList aList;
		private CurrentlyInstalledHardware installedHardware;

		[SetUp]
		public void Setup()
		{
			aList = new AccessoryList();
			Accessory comp = new Accessory();
			comp.EnglishName = "Sample Accessory 1";
			comp.UniqueId = 1234;
			comp.ComponentType = AccessoryType.SampleCompartmentAccessory;
			aList.Add(comp);
			comp = new Accessory();
			comp.EnglishName = "Sample Accessory 2";
			comp.UniqueId = 2345;
			comp.ComponentType = AccessoryType.SampleCompartmentAccessory;
			aList.Add(comp);
			comp = new Accessory();
			comp.EnglishName = "Detector 1";
			comp.UniqueId = 3456;
			comp.ComponentType = AccessoryType.Detector;
			aList.Add(comp);
			comp = new Accessory();
			comp.EnglishName = "Detector 2";
			comp.UniqueId = 4567;
			comp.ComponentType = AccessoryType.Detector;
			aList.Add(comp);

			SetupWithSampleCompartmentAccessoryInSampleCompartment();
		}

		/// <summary>
		/// Three items: the accessory 1234 in the sample compartment, the known detector 3456 in
		/// INT_DET1, and an aperture with ID 5678 that the accessory list lacks, so its name is
		/// generated.
		/// </summary>
		private void SetupWithSampleCompartmentAccessoryInSampleCompartment()
		{
			HardwareItem[] hList = new HardwareItem[3];
			hList[0].HardwareLocation = WireLocation.HIS_WIRE_SAMP_COMP;
			hList[0].UniqueId = 1234;
			hList[0].Type = SpectrometerHardwareType.SpectroHardware_Accessory;
			hList[1].HardwareLocation = WireLocation.HIS_WIRE_INT_DET1;
			hList[1].UniqueId = 3456;
			hList[1].Type = SpectrometerHardwareType.SpectroHardware_Detector;
			hList[2].HardwareLocation = WireLocation.HIS_WIRE_APT1;
			hList[2].UniqueId = 5678;
			hList[2].Type = SpectrometerHardwareType.SpectroHardware_Aperture;
			installedHardware = new CurrentlyInstalledHardware(aList, hList);
		}

		/// <summary>
		/// Puts detector 3456 in the sample compartment slot, which moves it from the accessory
		/// properties to SampleCompartmentDetector.
		/// </summary>
		private void SetupWithDetectorInSampleCompartment()
		{
			HardwareItem[] hList = new HardwareItem[2];
			hList[0].HardwareLocation = WireLocation.HIS_WIRE_SAMP_COMP;
			hList[0].UniqueId = 3456;
			hList[0].Type = SpectrometerHardwareType.SpectroHardware_Detector;
			hList[1].HardwareLocation = WireLocation.HIS_WIRE_APT1;
			hList[1].UniqueId = 5678;
			hList[1].Type = SpectrometerHardwareType.SpectroHardware_Aperture;
			installedHardware = new CurrentlyInstalledHardware(aList, hList);
		}

		[Test]
		public void TestSampleCompartmentAccessoryDetectedInSampleCompartment()
		{
			Assert.AreEqual("Sample Accessory 1", installedHardware.SampleCompartmentAccessory);
			Assert.AreEqual(1234u, installedHardware.SampleCompartmentAccessoryID);
			Assert.AreEqual("", installedHardware.SampleCompartmentDetector); 
		}

		[Test]
		public void TestDetectorDetectedInSampleCompartment()
		{
			// Replaces the hardware from Setup, so the accessory properties fall back to "" and 0.
			SetupWithDetectorInSampleCompartment();
			Assert.AreEqual("", installedHardware.SampleCompartmentAccessory);
			Assert.AreEqual(0u, installedHardware.SampleCompartmentAccessoryID);
			Assert.AreEqual("Detector 1", installedHardware.SampleCompartmentDetector); 
		}

		[Test]
		public void TestComponentSlots()
		{
		    Assert.IsTrue(installedHardware.Aperture1.Contains("Unidentified Aperture"), "name = " + installedHardware.Aperture1);
			// Slots with no item, such as APT2 and both external detectors, return "" instead of
			// an unidentified name.
			Assert.AreEqual("", installedHardware.Aperture2);
			Assert.AreEqual("", installedHardware.DetectorExternal1);
			Assert.AreEqual("", installedHardware.DetectorExternal2);
			Assert.AreEqual("Detector 1", installedHardware.DetectorInternal1);
			Assert.AreEqual("", installedHardware.DetectorInternal2);
		}

		[Test]
		public void TestGetNameForHardwareComponentIn()
		{
			// The generic lookup returns the accessory's name for the sample compartment slot
			// without the type filter that the SampleCompartment properties apply.
			Assert.AreEqual("Sample Accessory 1", installedHardware.GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_SAMP_COMP));
			Assert.AreEqual("Detector 1", installedHardware.GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_INT_DET1));
            Assert.IsTrue(installedHardware.GetNameForHardwareComponentIn(WireLocation.HIS_WIRE_APT1).Contains("Unidentified Aperture"), "name = " + installedHardware.Aperture1);
        }
	}
}
