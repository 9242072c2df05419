using System;
using System.Collections.Generic;
using Peltetec.FTIR.ResproInterfaces;
using WinIRPro;

namespace Peltetec.FTIR.TalkToResPro
{
	/// <summary>
	/// Reads a scan's operation chain into a scan type, and a scan type back into the chain's end.
	/// Operation 0 is the collection (the Method, giving the interferogram); the transforms after it
	/// are the ProcessingHistory, and the Method's ScanTo is the number of them that run. A chain
	/// ending at Compute gives a single beam, one ending at Ratio the ratioed kind the Ratio's To
	/// names; any other chain is GlobalAdvanced.
	/// </summary>
	public class ScanTypeDecoder
	{
		/// <summary>
		/// The ratioed scan types, at the place of their Ratio.To code (0 is absorbance).
		/// </summary>
		private static readonly ScanType[] RatioOutputs =
		{
			ScanType.Absorbance, ScanType.PercentTransmittance, ScanType.Reflectance,
			ScanType.PercentReflectance, ScanType.KubelkaMunk, ScanType.LogReflectance
		};

		private ScanType _scanType = ScanType.Undefined;

		public ScanTypeDecoder()
		{
			ProcessingHistory = new List<string>();
		}

		public int ScanTo { get; set; }

		/// <summary>
		/// The names of the transforms after the collection, in the order they run.
		/// </summary>
		public List<string> ProcessingHistory { get; private set; }

		/// <summary>
		/// Setting a single-beam, interferogram or ratioed type moves ScanTo to the end of that
		/// chain; other types leave the chain as it is.
		/// </summary>
		public ScanType ScanType
		{
			get { return _scanType; }
			set
			{
				_scanType = value;
				var end = ChainEnd(value);
				if (end >= 0) ScanTo = end;
			}
		}

		/// <summary>
		/// True when a Truncate is among the transforms that run.
		/// </summary>
		public bool MethodDoesATruncate
		{
			get { return Position("Truncate") > 0 && Position("Truncate") <= ScanTo; }
		}

		public void Initialize(IScan scan)
		{
			ProcessingHistory = new List<string>();
			var ratioTo = -1;
			for (var i = 1; ; i++)
			{
				object operation;
				try
				{
					operation = scan.Operations(i);
				}
				catch (Exception)
				{
					break;
				}
				if (operation == null) break;
				var ratio = operation as IRatio;
				if (ratio != null && ratioTo < 0) ratioTo = ratio.To;
				ProcessingHistory.Add(OperationName(operation));
			}
			ScanTo = ((IMethod)scan.Operations(null)).ScanTo;
			_scanType = Decode(ratioTo);
		}

		/// <summary>
		/// The Ratio.To code of a ratioed scan type; 0 (absorbance) for any other type.
		/// </summary>
		public static int MapScanTypeToRatioTo(ScanType scanType)
		{
			return Math.Max(Array.IndexOf(RatioOutputs, scanType), 0);
		}

		protected virtual ScanType Decode(int ratioTo)
		{
			if (ScanTo == 0) return ScanType.Interferogram;
			if (ScanTo == Position("Compute")) return ScanType.SingleBeam;
			if (ScanTo == Position("Ratio") && ratioTo >= 0 && ratioTo < RatioOutputs.Length) return RatioOutputs[ratioTo];
			return ScanType.GlobalAdvanced;
		}

		/// <summary>
		/// The ScanTo that ends the chain for the type, or -1 to leave it.
		/// </summary>
		protected virtual int ChainEnd(ScanType scanType)
		{
			switch (scanType)
			{
				case ScanType.Interferogram:
					return 0;
				case ScanType.SingleBeam:
				case ScanType.kScanSingle:
				case ScanType.SingleBeamSample:
				case ScanType.SingleBeamBackground:
				case ScanType.SingleBeamReference:
					return Position("Compute");
				default:
					return Array.IndexOf(RatioOutputs, scanType) >= 0 ? Position("Ratio") : -1;
			}
		}

		/// <summary>
		/// The ScanTo that ends the chain at the named transform (from 1); 0 when it is absent.
		/// </summary>
		protected int Position(string transform)
		{
			return ProcessingHistory.IndexOf(transform) + 1;
		}

		private static string OperationName(object operation)
		{
			if (operation is ICompute) return "Compute";
			if (operation is IRatio) return "Ratio";
			if (operation is ITruncate) return "Truncate";
			if (operation is IZap) return "Zap";
			if (operation is ISubDragHandler) return "Subtract";
			if (operation is IScalarXform) return "Scalar";
			if (operation is IFilterAut) return "Filter";
			if (operation is IUnaryXform) return "Unary";
			return "Transform";
		}
	}

	/// <summary>
	/// The same for the Stingray (FPA) scan, in the imaging scan types: a chain ending at Ratio is
	/// DoubleSided (sample and background), one ending at Compute is Single, each the DualADC kind
	/// when the scan collects with dual ADC; other chains are Undefined. Background, Reference,
	/// ElectronicResource and StandAlone can't be told from the chain and stay as set.
	/// </summary>
	public class ImagingScanTypeDecoder : ScanTypeDecoder
	{
		private bool _dualAdc;

		public void Initialize(IStingrayRapidScan scan)
		{
			_dualAdc = scan.DualADC == "YES";
			base.Initialize(scan);
		}

		protected override ScanType Decode(int ratioTo)
		{
			if (ScanTo > 0 && ScanTo == Position("Ratio")) return _dualAdc ? ScanType.DualADCDualBeam : ScanType.DoubleSided;
			if (ScanTo > 0 && ScanTo == Position("Compute")) return _dualAdc ? ScanType.DualADCSingleBeam : ScanType.Single;
			return ScanType.Undefined;
		}

		protected override int ChainEnd(ScanType scanType)
		{
			switch (scanType)
			{
				case ScanType.DoubleSided:
				case ScanType.DualADCDualBeam:
					return Position("Ratio");
				case ScanType.Single:
				case ScanType.Background:
				case ScanType.DualADCSingleBeam:
					return Position("Compute");
				default:
					return -1;
			}
		}
	}
}
