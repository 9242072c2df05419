using System;

namespace DalriVio.Interfaces
{
	// This file defines custom C# exception types to help you manage
	// exception handling in a standardized way.

	// Base class for all exceptions thrown by your software
	public abstract class DalriVioException : Exception
	{
		/// <summary>
		/// Abstract so only the specific research exceptions are thrown, and callers can catch all
		/// of them with this one type.
		/// </summary>
		protected DalriVioException(string shortMessage) : base(shortMessage) { }
	}

	public class ResearchInvalidOperationException: DalriVioException 
	{ 
		public ResearchInvalidOperationException(string shortMessage): base(shortMessage) { }
	}

	public class ResearchArgumentOutOfRangeException: DalriVioException
	{
		public ResearchArgumentOutOfRangeException(string shortMessage): base(shortMessage) { }
	}
}
