/*
 * Generic callback that receives one value of type T and returns nothing.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public delegate void ChangeDelegate<T>(T value);
}
