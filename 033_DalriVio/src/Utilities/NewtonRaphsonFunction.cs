using System;
namespace DalriVio.Utilities
{
	/// <summary>
	/// Delegate signature for functions that can be searched using <see cref="Root1D" />.
	/// </summary>
	public delegate double NewtonRaphsonFunction (double parameter);
}
