// Part of the stand-in for PriorATXLib. 021's IStageController.cs, compiled here, carries
// [TypeIdentifier] (an embedded interop type), which would hide the interface from the assemblies
// that reference this one; inside this namespace that name binds to this inert attribute instead,
// so the interface is an ordinary public type of the stand-in.
using System;

namespace Interop.PriorATXLib
{
    [AttributeUsage(AttributeTargets.Interface)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
    }
}
