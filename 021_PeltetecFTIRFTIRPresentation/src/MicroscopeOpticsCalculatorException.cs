/*
 * Declares an exception type whose only constructor passes a message to the base Exception.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Peltetec.FTIR.FTIRPresentation
{
  public class MicroscopeOpticsCalculatorException : Exception
  {
    public MicroscopeOpticsCalculatorException(String message)
      : base(message)
    {
    }
  }
}
